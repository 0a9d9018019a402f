/*
 * A click swaps this object for a spawned copy of destroyversion at the same pose.
 */
using UnityEngine;

public class destructableobjects : MonoBehaviour
{
	public GameObject destroyversion;
	void OnMouseDown()
	{
		Instantiate(destroyversion, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
