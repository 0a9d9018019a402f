/*
 * Each frame, an object tagged "looks" turns on the horizontal plane toward box whenever box is
 * closer than Maindistance.
 */
using UnityEngine;

public class look : MonoBehaviour
{
    public GameObject box;
    public float Maindistance = 4;
    public float degreePerSeconds;

    // Update is called once per frame
    void Update()
    {
        if (gameObject.CompareTag("looks"))
        {
            Debug.Log("working or no???");
            if (Vector3.Distance(box.transform.position, transform.position) < Maindistance)
            {
                Vector3 relativepos = box.transform.position - transform.position;
                // Zeroing y keeps the turn to yaw only.
                relativepos.y = 0;
                Debug.Log("working or no???");
                Quaternion rot = Quaternion.LookRotation(relativepos);
                // Lerp covers a fraction of the remaining angle each frame, so the turn slows as
                // it closes in. At 180 degreePerSeconds and 60 fps, t is about 0.0083 per frame.
                transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * (degreePerSeconds / 360));

            }
        }
    }
}
