/*
 * Pick-up zone trigger: an object tagged Player entering sets the static _isReached flag and fully
 * freezes mycar, then a coroutine frees the car five seconds later. This class does not clear
 * _isReached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickPoint : MonoBehaviour {
    public static bool _isReached = false;
    public GameObject mycar;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter(Collider car)
    {
        if (car.tag == "Player")
        {
            _isReached = true;
            mycar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine(pick());
        }
    }
    public IEnumerator pick()
    {
        yield return new WaitForSeconds(5f);
        mycar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }
}
