using UnityEngine;

public class BallScript : MonoBehaviour
{
    public GameObject parentbone;
    public Rigidbody rigid;

    public Vector3 lastpos;
    public Vector3 curVel;
    // Start is called before the first frame update
    void Start()
    {
        rigid.useGravity = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReleaseMe()
    {
        transform.parent = null;
        rigid.useGravity = true;
        transform.rotation = parentbone.transform.rotation;
        rigid.AddForce(transform.forward * 20000);
    }
}
