using UnityEngine;
using UnityEngine.SceneManagement;

public class StartManager : MonoBehaviour {

	/// <summary>
	/// These placeholder ID constants are not read by anything in this class.
	/// </summary>
	private const string IMOBILE_BANNER_PID = "YOUR_PUBLISHER_ID";
	private const string IMOBILE_BANNER_MID = "YOUR_MEDIA_ID";
	private const string IMOBILE_BANNER_SID = "YOUR_SPOT_ID";

	public int adBannerViewId = 0;
	// Use this for initialization
	void Awake () {
	  }
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The button argument is not used; every start button loads the game scene.
	/// </summary>
	public void PushStartButton(int iStartButton){
		SceneManager.LoadScene ("GameScene");
	}
}
