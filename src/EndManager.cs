using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//タイトル画面へ推移
	public void PushTitleButton(){
		// The scene name must match a scene included in the build settings.
		SceneManager.LoadScene ("StartScene");
	}

}
