/*
 * Stand-in for the dismemberment plug-in's body part: weapons damage its health, and at 0 or
 * below the part is cut off: unparented and, with a Rigidbody, pushed by the shot's force.
 */
using UnityEngine;

namespace Ungamed.Dismember
{
    public class GenericDismembering : MonoBehaviour
    {
        public float health = 10f;

        /// <summary>The third argument is the plug-in's own option; the stand-in does not use it.</summary>
        public void Damage(float amount, Vector3 force, bool option = false)
        {
            health -= amount;
            if (health > 0f || transform.parent == null)
            {
                return;
            }
            transform.parent = null;
            Rigidbody body = GetComponent<Rigidbody>();
            if (body)
            {
                body.constraints = RigidbodyConstraints.None;
                body.useGravity = true;
                body.AddForce(force);
            }
        }
    }
}
