using UnityEngine;

public class Hearing3 : MonoBehaviour {

	/// <summary>
	/// This is filled in Start, so the object must carry an AudioSource.
	/// </summary>
	private AudioSource audioSource=null;
	public AudioClip pianoSound;
	// Use this for initialization
	void Start () {
		audioSource = this.gameObject.GetComponent<AudioSource> ();
	}

	// Update is called once per frame
	void Update () {
		// Every press of the left mouse button or a tap plays the clip once. PlayOneShot lets
		// rapid presses overlap instead of cutting each other off.
		if(Input.GetMouseButtonDown(0)){
			audioSource.PlayOneShot(pianoSound);
		}
	}
}
