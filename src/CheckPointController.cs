using UnityEngine;

public class CheckPointController : MonoBehaviour
{
    public bool checkpointReached;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            checkpointReached = true;
        }
    }
}
