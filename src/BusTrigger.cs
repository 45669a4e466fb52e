/*
 * A trigger that holds the tagged player car in place and switches to a point camera while the car
 * is stopped here. An object tagged Door entering restores driving and removes the trigger. The
 * static flags are reset in Start and raised on entry, so other scripts can read them without a
 * reference to this instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BusTrigger : MonoBehaviour
{
    public GameObject PointCam;
    public GameObject RCCCanves , MiniMapCam, Point;
    /// <summary>
    /// Set only when the car enters with pickPoint false; being static, one value is shared by all
    /// instances.
    /// </summary>
    public static bool reached;
    public static bool playerActivation = false;
    public bool pickPoint = true;
    public float timer = 5f;
    public GameObject PlayerCar;
    public GameObject DropPoint;
    private void Awake()
    {
        PlayerCar = GameObject.FindGameObjectWithTag("PlayerCar");
    }
    // Use this for initialization
    void Start()
    {
        playerActivation = false;
        reached = false;
        PointCam.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again each frame so OnTriggerEnter acts on whichever object currently carries
        // the tag.
        PlayerCar = GameObject.FindGameObjectWithTag("PlayerCar");
    }

    //player on pickPoint
    void OnTriggerEnter(Collider car)
    {
        if (car.tag == "PlayerCar")
        {
            PointCam.SetActive(true);
            playerActivation = true;
            MiniMapCam.SetActive(false);
            Point.SetActive(false);
            // FreezePosition locks movement on all three axes but leaves rotation free; the Door
            // branch sets None to release it.
            PlayerCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            if (!pickPoint)
            {
                reached = true;
            }
        }

        if (car.tag == "Door")
        {
            PointCam.SetActive(false);
            RCCCanves.SetActive(true);
            MiniMapCam.SetActive(true);
            PlayerCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Destroy(gameObject);
        }
    }
}
