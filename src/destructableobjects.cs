using UnityEngine;

public class destructableobjects : MonoBehaviour
{
	public GameObject destroyversion;
	void OnMouseDown()
	{
		
	}
}
