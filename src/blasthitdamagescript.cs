/*
 * Subtracts 50 from HealthBarScript.health every frame while enabled, so at 60 fps that is 3000
 * per second.
 */
using UnityEngine;

public class blasthitdamagescript : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        HealthBarScript.health -= 50;
    }
}
