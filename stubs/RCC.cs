// Stand-in for the car-physics asset (RCC): plain code, it drives nothing (the bus is moved by the
// host's drive command). Only the members the game reads and sets.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;

    // The bus's collisions since the level it drives in started.
    public static int collisionCounter;

    void Start()
    {
        collisionCounter = 0;
    }

    void OnCollisionEnter(Collision collision)
    {
        collisionCounter++;
    }
}

public class RCCCarCamera : MonoBehaviour
{
    public float height;
}
