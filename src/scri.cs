using UnityEngine;

public class scri : MonoBehaviour
{
    public GameObject failPanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider car)
    {
        if (car.tag == "Player")
        {
            // Zero freezes physics and scaled-time motion until timeScale is set back.
            Time.timeScale = 0;
            failPanel.SetActive(true);
        }
    }
}
