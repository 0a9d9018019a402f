/*
 * A click spawns the pickup effect here, destroys this object, and destroys that spawned effect
 * two seconds later.
 */
using UnityEngine;

public class DestroyOnTouch : MonoBehaviour
{
	public GameObject pickupeffect;
	void OnMouseDown()
	{
		pickUp();
		Debug.Log("attacked");
		Destroy(gameObject);
		Destroy(pickupeffect, 2f);
	}

    void pickUp()
    {
        pickupeffect = Instantiate(pickupeffect, transform.position, transform.rotation);
    }
}
