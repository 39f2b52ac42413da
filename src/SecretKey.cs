/*
 * Plays the secret key sound once through AudioFx on this object when it starts.
 */
using UnityEngine;

public class SecretKey : MonoBehaviour {

	public AudioClip secretKeySound;

	void Start () {
		AudioFx.PlayAudioClip(gameObject, secretKeySound);
	}
}
