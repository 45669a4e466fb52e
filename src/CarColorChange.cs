/*
 * Applies the texture picked by TexOne, TexTwo or TexThree to the first child renderer of the
 * tagged player car, reapplying it each frame.
 */
using UnityEngine;

public class CarColorChange : MonoBehaviour {
    public GameObject playerCar;
    public Texture[] textures;
    public int texIndex;
    public int carIndex; //current Car
    // Use this for initialization
    void Start () {
        playerCar = GameObject.FindGameObjectWithTag("PlayerCar");
        
    }
	
	// Update is called once per frame
	void Update () {
        carIndex = PlayerPrefs.GetInt("SelectedCar");
        playerCar = GameObject.FindGameObjectWithTag("PlayerCar");

        // texIndex must stay below textures.Length; the buttons set 0 to 2, so three entries are
        // needed.
        playerCar.GetComponentInChildren<Renderer>().material.mainTexture = textures[texIndex];
        
	}
    public void TexOne()
    {
        texIndex = 0;
    }
    public void TexTwo()
    {
        texIndex = 1;
    }
    public void TexThree()
    {
        texIndex = 2;
    }
}
