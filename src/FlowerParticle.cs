using UnityEngine;

/// <summary>
/// The level-finish flowers; SettingsManager finds it on the object named "FlowerParticle".
/// </summary>
public class FlowerParticle : MonoBehaviour {

	public void PlayFlowerParticle () {
		GetComponent<ParticleSystem> ().Play ();
	}
}
