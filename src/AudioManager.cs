/*
 * Plays the game's music and sound effects through a set of AudioSources and keeps one copy alive
 * across scene loads. Music changes through ChangeBGM, effects go out through one-shot or
 * clip-swapping methods, and two toggles mute either the music source or the ten effect sources
 * and report the new on/off state.
 */
using UnityEngine;


public class AudioManager : MonoBehaviour
{
    public AudioSource bgmSrc, btnClickSrc,settingClickSrc,revealSrc,dropSrc,fireSrc,levelFinishSrc,particleSrc1,particleSrc2,specialSrc1,specialSrc2;
    public AudioClip[] BGMClips, clips,particleClips;
    /// <summary>
    /// ChangeBGM compares against this, so asking for the track already playing does not restart
    /// it.
    /// </summary>
    public int curBGMId; //Current Level BGM Id
    bool isBGMPlaying;
    bool isSoundPlaying;

    // Use this for initialization 
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // When more than one object tagged Player exists, the instance running Awake destroys its
        // own GameObject; the loop's test is true from its second pass, so only the count decides.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
        if (objs.Length > 1)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (i != 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }
    void Start()
    {
        isBGMPlaying = isSoundPlaying = true;
    }

    //to change audio 
    public void ChangeBGM(int n)
    {
        if (curBGMId != n)
        {
            bgmSrc.clip = BGMClips[n];
            bgmSrc.Play();
            curBGMId = n;
        }
    }
    //To play Audio on Button Click
    public void PlayBtnClickSnd(int n)
    {
        // PlayOneShot lets repeated clicks overlap instead of cutting each other off.
        btnClickSrc.PlayOneShot(clips[n]);
    }

    //To Play Special Events Audios
    public void PlayAtOnce(int n)
    {
        specialSrc1.PlayOneShot(clips[n]);
    }
    //To play another from the specialSrc
    public void PlayAtOnce1(int n)
    {
        specialSrc2.PlayOneShot(clips[n]);
    }

    //TO play Particle Sounda
    public void PlayParticle1Snd(int n)
    {
        // Swapping the clip and calling Play restarts the source, so a new particle sound cuts off
        // the one still playing on it.
        particleSrc1.clip = particleClips[n];
        particleSrc1.Play();
    }
    //To play Another from particleSrc
    public void PlayParticle2Snd(int n)
    {
        particleSrc2.clip = particleClips[n];
        particleSrc2.Play();
    }

    /// <summary>
    /// Stops the five sources the Play methods above use; music and the other effect sources keep
    /// playing.
    /// </summary>
    public void StopSounds()
    {
        btnClickSrc.Stop();
        particleSrc1.Stop();
        particleSrc2.Stop();
        specialSrc1.Stop();
        specialSrc2.Stop();
    }
    //To Control BGM Sounds from Toggle Buttons.......
    public bool BGMControl(int n)
    {
        // A zero argument only reapplies the saved state, while any other value flips it first:
        // with music on, BGMControl(1) mutes and returns false, but BGMControl(0) leaves it on and
        // returns true.
        if(n!= 0)
        isBGMPlaying = !isBGMPlaying;
        if (isBGMPlaying)
        {
            bgmSrc.mute = false;
        }
        else
        { bgmSrc.mute = true; }
        return isBGMPlaying;
    }

    //To Control Sound FXs from Toggle Buttons.......
    public bool SoundControl(int n)
    {
        if (n != 0)
            isSoundPlaying = !isSoundPlaying;
        if (isSoundPlaying)
        {
            btnClickSrc.mute = false;
            settingClickSrc.mute = false;
            dropSrc.mute = false;
            revealSrc.mute = false;
            fireSrc.mute = false;
            levelFinishSrc.mute = false;
            particleSrc1.mute = false;
            particleSrc2.mute = false;
            specialSrc1.mute = false;
            specialSrc2.mute = false;
        }
        else
        {
            btnClickSrc.mute = true;
            settingClickSrc.mute = true;
            dropSrc.mute = true;
            revealSrc.mute = true;
            fireSrc.mute = true;
            levelFinishSrc.mute = true;
            particleSrc1.mute = true;
            particleSrc2.mute = true;
            specialSrc1.mute = true;
            specialSrc2.mute = true;
        }
        return isSoundPlaying;
    }
}
