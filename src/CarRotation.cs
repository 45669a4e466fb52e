/*
 * Spins this object about its own up axis every frame while isRotation is set, at rotationSpeed
 * degrees per second, with clockWise choosing the direction.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour
{
    public bool clockWise;
    public bool isRotation = true;
    public float rotationSpeed = 10;

    public float carPrice, engineVal, maxEngVal;
    public float speedVal, maxsSeedVal;
    public float steerVal, maxSteerVal;
    public float brakeVal, maxBrakeVal;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (this.isRotation)
        {
            if (this.clockWise)
            {
                // Scaling by Time.deltaTime keeps the turn independent of frame rate: at
                // rotationSpeed 10 and 0.02 s per frame, each frame turns 0.2 degrees.
                this.transform.Rotate(Vector3.up, Time.deltaTime * this.rotationSpeed);
            }
            if (!this.clockWise)
            {
                // The same positive angle about Vector3.down turns the other way.
                this.transform.Rotate(Vector3.down, Time.deltaTime * this.rotationSpeed);
            }
        }
    }
}
