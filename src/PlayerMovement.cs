using UnityEngine;
using UnityEngine.AI;

public class PlayerMovement : MonoBehaviour
{
    // points the player walks through in order, stopping at the last.
    public Transform[] waypoints;
    NavMeshAgent agent;
    int current;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        // the next point once within 1 unit of this one.
        if (current < waypoints.Length - 1 && Vector3.Distance(transform.position, waypoints[current].position) <= 1f)
        {
            current++;
        }
        agent.SetDestination(waypoints[current].position);
    }
}
