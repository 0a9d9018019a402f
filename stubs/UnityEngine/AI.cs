/*
 * Stand-in for Unity's navigation agent. No navmesh here: an enabled agent walks straight toward
 * its destination at its speed (Host moves it each frame); turning it off drops its path.
 */
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; internal set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = isActiveAndEnabled;
            return hasPath;
        }
    }
}
