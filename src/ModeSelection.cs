/*
 * Runs the mode and level select screen: Free Roam loads at once, while career mode shows a
 * loading screen for timer seconds before the level list appears. Level buttons unlock in a chain
 * from the saved "Level01" to "Level07" flags, and each button loads its scene by a two-digit
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using admob;


public class ModeSelection : MonoBehaviour {

	public GameObject modeSelection;
	public GameObject levelSelection;
	public GameObject loadingScreen;
	public GameObject level01;
	public GameObject level02;
	public GameObject level03;
	public GameObject level04;
	public GameObject level05;
	public GameObject level06;
	public GameObject level07;
	public GameObject level08;
	public GameObject level09;
	public GameObject level10;

	public bool missionStatus;
	public bool loading;

	public int lvl01;
	public int lvl02;
	public int lvl03;
	public int lvl04;
	public int lvl05;
	public int lvl06;
	public int lvl07;
	
	public float timer = 8.0f;
	public bool adBool = true;
	
	
	
	
	/// <summary>
	/// Flags are read once here, so a flag saved later in this scene unlocks nothing until the
	/// scene loads again.
	/// </summary>
	void Awake(){
		this.lvl01 = PlayerPrefs.GetInt ("Level01");
		this.lvl02 = PlayerPrefs.GetInt ("Level02");
		this.lvl03 = PlayerPrefs.GetInt ("Level03");
		this.lvl04 = PlayerPrefs.GetInt ("Level04");
		this.lvl05 = PlayerPrefs.GetInt ("Level05");
		this.lvl06 = PlayerPrefs.GetInt ("Level06");
		this.lvl07 = PlayerPrefs.GetInt ("Level07");
		
		
		
	}
	
	// Use this for initialization
	void Start () {

		// Level 1 stays visible, while levels 2 to 8 start hidden until Update finds their flag.
		this.levelSelection.SetActive (false);
		this.level02.SetActive (false);
		this.level03.SetActive (false);
		this.level04.SetActive (false);
		this.level05.SetActive (false);
		this.level06.SetActive (false);
		this.level07.SetActive (false);
		this.level08.SetActive (false);
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// A flag of 1 on one level shows the next: "Level03" = 1 reveals level04. Buttons are only
		// turned on here, never off.
		if(lvl01==1)
		{
			level02.SetActive (true);
		}
		if(lvl02==1)
		{
			level03.SetActive (true);
		}
		if(lvl03==1)
		{
			level04.SetActive (true);
		}
		if(lvl04==1)
		{
			level05.SetActive (true);
		}
		if(lvl05==1)
		{
			level06.SetActive (true);
		}
		if(lvl06==1)
		{
			level07.SetActive (true);
		}
		if(lvl07==1)
		{
			level08.SetActive (true);
		}



			// Counts down only after CareerMode sets loading; at zero the level list appears and
			// loading is cleared, so this runs once.
			if (this.loading == true) 
			{
				this.timer -= Time.deltaTime;
				if (this.timer <= 0) 
				{
					loadingScreen.SetActive (false);
					this.levelSelection.SetActive(true);
					this.loading = false;

				}

			}




	}

	/// <summary>
	/// timer is not reset here, so a second call in the same scene finds it already at or below
	/// zero and shows the levels on the next frame.
	/// </summary>
	public void CareerMode () {
		loadingScreen.SetActive (true);
		modeSelection.SetActive(false);
		this.loading = true;
	}
	public void FreeMode () {
		Application.LoadLevel ("Free Roam");
	}

	
	public void Back () {
		
		Application.LoadLevel ("MainMenu");
	}

	public void Level01 () {
		Application.LoadLevel ("01");
	}

	public void Level02 () {

		Application.LoadLevel ("02");
	}
	
	public void Level03 () {
		
		Application.LoadLevel ("03");
	}

	public void Level04 () {
		
		Application.LoadLevel ("04");
	}

	public void Level05 () {
		
		Application.LoadLevel ("05");
	}

	public void Level06 () {
		
		Application.LoadLevel ("06");
	}

	public void Level07 () {
		
		Application.LoadLevel ("07");
	}

	public void Level08 () {
		
		Application.LoadLevel ("08");
	}

	public void Level09 () {
		
		Application.LoadLevel ("09");
	}

	public void Level10 () {
		
		Application.LoadLevel ("10");
	}

	public void Level11 () {
		
		Application.LoadLevel ("11");
	}
	public void Level12 () {
		
		Application.LoadLevel ("12");
	}



}
