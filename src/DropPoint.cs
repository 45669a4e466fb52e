/*
 * Handles arrival at the drop-off zone. When an object tagged Player enters, it freezes the
 * selected car, swaps to the drop camera, clears the mission flag and can release three passengers
 * one after another. PassengerMovement reads Droped through the static instance to decide when
 * passengers walk to the drop target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using admob;

public class DropPoint : MonoBehaviour {
    public GameObject DropCam, mainCam, passengerDrop1, passengerDrop2, passengerDrop3;
    /// <summary>
    /// Set by the first DropPoint to run Start; later ones leave it unchanged.
    /// </summary>
    public static DropPoint instance;
    public bool Droped = true;
    public GameObject[] playerCars;
    public int carIndex;
    
    public bool canStartCoroutine;
    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Indexes playerCars in OnTriggerEnter, so the saved SelectedCar must be a valid index
        // into that array.
        carIndex = PlayerPrefs.GetInt("SelectedCar");

        Droped = false;
        DropCam.SetActive(false);
        mainCam = GameObject.Find("RCCMainCamera");
        passengerDrop1 = GameObject.Find("Alexis");
        passengerDrop2 = GameObject.Find("Alexis (1)");
        passengerDrop3 = GameObject.Find("Alexis (2)");
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter(Collider drop)
    {
        if(drop.tag == "Player")
        {
            Droped = true;
            playerCars[carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            DropCam.SetActive(true);
            mainCam.SetActive(false);
            GameplayManager.instance.MissionOn = false;
            // Cleared before starting so re-entering the trigger does not start a second chain. It
            // defaults to false, so the chain runs only if it was set true on this component.
            if (canStartCoroutine)
            {
                canStartCoroutine = false;
                StartCoroutine(ActiveP1());
            }

        }
    }
    /// <summary>
    /// ActiveP1 starts ActiveP2, which starts ActiveP3. Passengers are released after a zero-second
    /// wait, then 2 s later, then 2 s after that, about 4 s in all. A passenger that was not found
    /// is skipped, but the chain continues.
    /// </summary>
    IEnumerator ActiveP1()
    {
        yield return new WaitForSeconds(0f);
        if (passengerDrop1 != null)
        {
            passengerDrop1.SetActive(true);
            passengerDrop1.GetComponent<PassengerMovement>().canMove = true;
        }
        StartCoroutine(ActiveP2());
    }
    IEnumerator ActiveP2()
    {
        yield return new WaitForSeconds(2f);
        if (passengerDrop2 != null)
        {
            passengerDrop2.SetActive(true);
            passengerDrop2.GetComponent<PassengerMovement>().canMove = true;
        }
        StartCoroutine(ActiveP3());
        
    }
    IEnumerator ActiveP3()
    {
        yield return new WaitForSeconds(2f);
        if (passengerDrop3 != null)
        {
            passengerDrop3.SetActive(true);
            passengerDrop3.GetComponent<PassengerMovement>().canMove = true;
        }
    }
}
