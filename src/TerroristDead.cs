/*
 * Plays a random death sound once on spawn and destroys the body after deadTime seconds.
 */
using UnityEngine;

public class TerroristDead : MonoBehaviour {
	
	AudioSource Audios;
	public AudioClip[] DeadSounds;
	
	public float deadTime = 3f;
	
	void Start () {
		Audios = GetComponent<AudioSource>();
		Audios.PlayOneShot(DeadSounds[Random.Range(0 , DeadSounds.Length)]);
		Destroy(this.gameObject , deadTime);
	}
}
