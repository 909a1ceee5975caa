using UnityEngine;

public class ManagerSound : MonoBehaviour {
	public static ManagerSound Ins;
	public bool isVolum;
	public bool isMusic;
	public AudioSource SoundWin;
	public AudioSource SoundGameOver;
	public AudioSource SoundBallBreak;


	void Awake () {

		// The first instance survives scene loads. A later copy is destroyed at once, so only one
		// keeps playing.
		if(Ins){

			DestroyImmediate(gameObject);

		} // If an instance already exists then destroy it
		else{
			DontDestroyOnLoad (gameObject);
			Ins = this;

		}

		// Still runs on a copy that was just destroyed above.
		AdMobAndroid.hideBanner (false);
	}
	public void PlaySoundGameOver(){
		SoundGameOver.Play ();
	}
	public void PlaySoundBallBreak(){
		SoundBallBreak.Play ();
	}
	public void PlaySoundWin(){
		SoundWin.Play();
	}
	public void HideBgSound(bool _hide){
		// Passing true enables this object's AudioSource; false silences it.
		GetComponent<AudioSource> ().enabled = _hide;
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		
	}
}
