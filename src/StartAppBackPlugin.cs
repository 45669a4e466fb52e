/*
 * Loads a StartApp ad at start, and on Escape release quits unless StartAppWrapper.onBackPressed
 * returns true.
 */
using StartApp;
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

	void Start () {
		StartAppWrapper.loadAd();
	}

	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape) && !StartAppWrapper.onBackPressed(gameObject.name)){
			exit();
		}
	}

	private void exit(){
		Application.Quit();
	}
}
