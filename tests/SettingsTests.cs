/*
 * Builds an audio manager, the settings panel and a flower particle with Host, then runs 0.4
 * seconds so their start-up code has run. Tests call SettingsManager and AudioManager methods and
 * read which sources are muted or playing, which icons show and which scenes load. The
 * scene-switch test counts sceneLoaded calls and builds a new panel and switcher in each loaded
 * scene, because the previous scene's objects are gone after a load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Settings and audio, scene switching and the exit panel.</summary>
public class SettingsTests : GameTest
{
	AudioManager audio;
	SettingsManager settings;
	ParticleSystem flowers;

	/// <summary>
	/// Sets the three fields the tests use, so it runs first in each test that needs them.
	/// </summary>
	void Scene()
	{
		audio = Host.Audio();
		settings = Host.SettingPanel();
		flowers = Host.Obj("FlowerParticle").AddComponent<ParticleSystem>();
		flowers.gameObject.AddComponent<FlowerParticle>();
		Engine.Run(0.4f);
	}

	Sprite Icon(GameObject button) { return button.GetComponent<Image>().sprite; }

	[Fact]
	public void SettingsTogglesMusicAndSoundAndOpensAndClosesThePanel()
	{
		Scene();
		// Icons come in pairs: 0 and 1 for music on and off, 2 and 3 for sound on and off.
		Assert.Same(settings.btnSprs[0], Icon(settings.bgmBtn));
		Assert.Same(settings.btnSprs[2], Icon(settings.soundBtn));
		settings.BGMControl(1);
		Assert.True(audio.bgmSrc.mute);
		Assert.False(audio.btnClickSrc.mute);
		Assert.Same(settings.btnSprs[1], Icon(settings.bgmBtn));
		settings.BGMControl(1);
		Assert.False(audio.bgmSrc.mute);
		// SoundControl(1) mutes every effect source but leaves music; SoundControl(0) afterwards
		// keeps them muted and the icon unchanged.
		settings.SoundControl(1);
		Assert.True(audio.specialSrc2.mute && audio.levelFinishSrc.mute && audio.settingClickSrc.mute);
		Assert.False(audio.bgmSrc.mute);
		Assert.Same(settings.btnSprs[3], Icon(settings.soundBtn));
		settings.SoundControl(0);
		Assert.True(audio.dropSrc.mute);
		Assert.Same(settings.btnSprs[3], Icon(settings.soundBtn));

		Button gear = settings.settingsBtn.GetComponent<Button>();
		// While the buttons animate in, the gear turns and its Button is disabled; it is enabled
		// again by 0.85 seconds.
		settings.SettingsControl();
		Assert.True(settings.btnsMask.activeSelf);
		Assert.Equal("SettingsAnimIn", settings.btns.GetComponent<Animator>().state);
		Engine.Run(0.5f);
		Assert.False(gear.enabled);
		Assert.True(settings.settingsBtn.transform.localEulerAngles.z < 0);
		Engine.Run(0.35f);
		Assert.True(gear.enabled);
		settings.SettingsControl();
		Assert.Equal("SettingsAnimOut", settings.btns.GetComponent<Animator>().state);
		// On closing, the mask stays for 0.75 seconds and is gone by 0.85.
		Engine.Run(0.75f);
		Assert.True(settings.btnsMask.activeSelf);
		Engine.Run(0.1f);
		Assert.False(settings.btnsMask.activeSelf);
	}

	[Fact]
	public void SoundCallsReachTheirSourcesAndTheMusicChangesOnce()
	{
		Scene();
		settings.BtnClickSnd();
		settings.RevealSnd();
		settings.DropSnd();
		settings.FireSnd();
		Assert.True(audio.btnClickSrc.isPlaying && audio.revealSrc.isPlaying && audio.dropSrc.isPlaying && audio.fireSrc.isPlaying);
		settings.StopFire();
		Assert.False(audio.fireSrc.isPlaying);
		// The two particle calls play the clip at the given index on two separate sources.
		settings.PlayParticleSnd(3);
		Assert.Same(audio.particleClips[3], audio.particleSrc1.lastPlayed);
		audio.PlayParticle2Snd(4);
		Assert.Same(audio.particleClips[4], audio.particleSrc2.lastPlayed);
		// PlayAtOnce uses specialSrc1 and PlayAtOnce1 uses specialSrc2.
		settings.PlayAtOnce(1);
		settings.PlayAtOnce1(0);
		Assert.Same(audio.clips[1], audio.specialSrc1.lastPlayed);
		Assert.Same(audio.clips[0], audio.specialSrc2.lastPlayed);
		settings.StopSounds();
		Assert.False(audio.specialSrc1.isPlaying || audio.particleSrc1.isPlaying || audio.btnClickSrc.isPlaying);
		// LevelFinishSnd also starts the flower particles.
		settings.LevelFinishSnd();
		Assert.True(audio.levelFinishSrc.isPlaying);
		Assert.True(flowers.isPlaying);

		// Asking for the clip already set does not restart it, so after a manual stop the music
		// stays stopped.
		settings.ChangeBGM(1);
		Assert.Same(audio.BGMClips[1], audio.bgmSrc.lastPlayed);
		audio.bgmSrc.Stop();
		settings.ChangeBGM(1);
		Assert.False(audio.bgmSrc.isPlaying);
	}

	[Fact]
	public void AudioManagerKeptFromAnEarlierSceneStaysTheOnlyOne()
	{
		Scene();
		// The manager carried over from the earlier scene stays; the one built in Menu leaves, so
		// one Player-tagged object remains.
		Load("Menu", () => Host.Audio());
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		Assert.Single(players);
		Assert.Same(audio.gameObject, players[0]);
	}

	[Fact]
	public void ScenesSwitchByNameAfterTheClickAndReload()
	{
		int loads = 0;
		SwitchSceneCS switcher = null;
		ShoeDecor decor = null;
		Engine.SceneNames = new[] { "Menu", "ShoeDecor", "BoyShoeDecor" };
		audio = Host.Audio();
		Engine.Frame();
		SceneManager.sceneLoaded += (s, m) =>
		{
			loads++;
			switcher = Host.SettingPanel().gameObject.AddComponent<SwitchSceneCS>();
			if (s.name == "ShoeDecor") decor = Scenes.Decor();
			if (s.name == "BoyShoeDecor") BoyScenes.Decor();
		};
		SceneManager.LoadScene("Menu");
		Engine.Run(0.4f);
		// LoadCurrentScene plays the click and reloads Menu after a delay, making two loads with
		// the first.
		switcher.LoadCurrentScene();
		Assert.True(audio.btnClickSrc.isPlaying);
		Engine.Run(0.4f);
		Assert.Equal(2, loads);

		switcher.gameObject.SendMessage("LoadLevel", "ShoeDecor");
		// LoadLevel waits between 0.25 and 0.35 seconds before switching.
		Engine.Run(0.25f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Engine.Run(0.1f);
		Assert.Equal("ShoeDecor", SceneManager.GetActiveScene().name);

		Engine.Run(0.1f);
		// ReloadScene loads again within a frame, the fourth load.
		decor.ReloadScene();
		Engine.Frame();
		Assert.Equal(4, loads);
		Host.Add<SwitchScene>("Switch").LoadLevel("BoyShoeDecor");
		Engine.Run(0.25f);
		Assert.Equal("ShoeDecor", SceneManager.GetActiveScene().name);
		Engine.Run(0.1f);
		Assert.Equal("BoyShoeDecor", SceneManager.GetActiveScene().name);
		Engine.Frame();
		// Found by name, since the boy decor is built in the load callback and not kept.
		GameObject.Find("BoyShoeDecor").GetComponent<BoyShoeDecor>().ReloadScene();
		Engine.Frame();
		Assert.Equal(6, loads);
	}

	[Fact]
	public void ExitPanelComesInOnEscapeGoesOutAndQuits()
	{
		ExitPanel exit = Host.Add<ExitPanel>("ExitPanel");
		// Escape starts movein, and the next frame does not play it again, so the count stays 1.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("movein", exit.Panel.GetComponent<Animator>().state);
		Engine.Frame();
		Assert.Equal(1, exit.Panel.GetComponent<Animator>().playCount);
		exit.QuitPanel();
		Assert.Equal("moveout", exit.Panel.GetComponent<Animator>().state);
		exit.ExitApp();
		Assert.True(Application.quitRequested);
	}
}
