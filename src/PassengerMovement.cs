/*
 * Moves one passenger through pick-up and drop-off. While _isPicking is set, it walks to the
 * object tagged TP once GameplayManager._isReached is true; touching TP hides the passenger and
 * decrements the shared passengerCount, and at zero control returns to the car. After that it
 * walks to the object tagged DPT when DropPoint.instance.Droped and canMove are true. Each arrival
 * increments the count and moves DPT to the next drop spot, and the third arrival completes the
 * mission.
 */
using UnityEngine;

public class PassengerMovement : MonoBehaviour {
    public Animator Passenger;
    public float movingSpeed;
    public Transform targetPoint;
    public Transform dropTarget;
    bool reached;
    public GameObject cube;
    public bool canMove;
    public Transform drop2;
    public Transform drop3;

    public bool _isPicking = true;
    public bool _isDroped = true;
    // Use this for initialization
    void Start () {
        // Forces the normal time scale so Time.deltaTime is not zero while passengers move.
        Time.timeScale = 1f;
        dropTarget = null;
        targetPoint = null;
        cube = null;
        // Both objects must exist under these exact names; Find returns null otherwise.
        drop2 = GameObject.Find("Drop 2").GetComponent<Transform>();
        drop3 = GameObject.Find("Drop 3").GetComponent<Transform>();
    }
	
	// Update is called once per frame
	void Update () {
        if (_isPicking == true)
        {
            targetPoint = GameObject.FindGameObjectWithTag("TP").transform;
            cube = targetPoint.gameObject;
            reached = GameplayManager._isReached;
            if (reached == true)
            {
                Passenger.SetBool("walk", true);
                float distance = Vector3.Distance(transform.position, targetPoint.transform.position);
                // The passenger stops within 0.5 units. The Slerp factor is 100 times deltaTime,
                // so at 60 fps it is 1.67, clamped to 1, and the passenger faces the target at
                // once.
                if (distance > 0.5f)
                {           
                    Quaternion rotation = Quaternion.LookRotation(targetPoint.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 100f);
                    transform.position = Vector3.MoveTowards(transform.position, targetPoint.transform.position, Time.deltaTime * movingSpeed);
                }
            }
        }

        if(_isPicking == false)
        {
            _isDroped = DropPoint.instance.Droped;
            dropTarget = GameObject.FindGameObjectWithTag("DPT").transform;
            if(_isDroped == true)
            {   
                float distance2 = Vector3.Distance(transform.position, dropTarget.transform.position);
                // A tighter 0.2-unit stop than at pick-up. DropPoint's release coroutines set
                // canMove, and reaching DPT clears it.
                if (distance2 > 0.2f && canMove)
	    {	
                    Passenger.SetBool("walk", true);
                    Quaternion rotation2 = Quaternion.LookRotation(dropTarget.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation2, Time.deltaTime * 100f);
                    transform.position = Vector3.MoveTowards(transform.position, dropTarget.transform.position, Time.deltaTime * movingSpeed);
                }
            }
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "TP")
        {
            GameplayManager.instance.passengerCount--;
            // Parented to the TP object so the hidden passenger moves with it.
            transform.SetParent(cube.transform);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            this.gameObject.SetActive(false);
            _isPicking = false;
            // Example: with three passengers, the third to board brings the count to 0. That
            // restarts the mission and untags TP so this check no longer matches it.
            if(GameplayManager.instance.passengerCount == 0)
            {
                GameplayManager.instance.MissionOn = true;
                NowGo();
                col.tag = "Untagged";
                
            }
           
        }
        else if(col.tag == "DPT")
        {
            canMove = false;
            Passenger.SetBool("walk", false);
            GameplayManager.instance.passengerCount++;
            // After all pick-ups the count starts at 0: the first drop makes 1 and moves DPT to
            // Drop 2, the second makes 2 and moves it to Drop 3, and the third makes 3 and
            // completes the mission.
            if (GameplayManager.instance.passengerCount == 1)
            {
                ShiftDropPointPos(drop2.position);
            }
            else if(GameplayManager.instance.passengerCount == 2)
            {
                ShiftDropPointPos(drop3.position);
            }
            if(GameplayManager.instance.passengerCount >= 3)
            {
                GameplayManager.instance.isMissionComplete = true;
            }
        }
    }
    void ShiftDropPointPos(Vector3 pos)
    {
        dropTarget.transform.position = pos;
    }
    /// <summary>
    /// Switches from the pick camera back to the main camera and clears all constraints on the
    /// selected car so it can drive again.
    /// </summary>
    void NowGo()
    {
        GameplayManager.instance.mainCam.SetActive(true);
        GameplayManager.instance.pickCam.SetActive(false);
        GameplayManager.instance.playerCars[GameplayManager.instance.carIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }
}
