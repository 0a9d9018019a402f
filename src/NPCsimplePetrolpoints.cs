using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NPCsimplePetrolpoints : MonoBehaviour
{
    
    [SerializeField]
    private bool _petrolwaiting;
    
    [SerializeField]
    private List<waypointsforcivilians> _patrolPoints;
    private NavMeshAgent _navMeshAgent;
     private int _currentPatrolIndex;
    private bool _travelling;
    private bool _waiting;
    private bool _patrolForward;
    private float _waitTimer;
    [SerializeField]
    private float _totalWaitTime =1;
    [SerializeField]
    private float _switchprobability =0.2f;
    // Start is called before the first frame update
    void Start()
        {
          _navMeshAgent=  GetComponent<NavMeshAgent>() ;
          if(_navMeshAgent == null)
          {
              Debug.LogError("the nav agent is not attached to "+gameObject.name);
          }else
          {
              if(_patrolPoints != null && _patrolPoints.Count >=2)
              {
                  _currentPatrolIndex =0;
                  setDestination();
              }
          }
        }

    // Update is called once per frame
    void Update()
    {
         // when remaining dist to path or something lower than 1 continue patrol or start waiting.
        if(_travelling && _navMeshAgent.remainingDistance<=1f)
        {
            _travelling = false;
            if(_petrolwaiting)
            {
                _waiting = true;
                _waitTimer = 0f;
            }
            else
            {
                ChangePatrolPoint();
                setDestination();
            }
            
        }
        if(_waiting)
        {
            _waitTimer += Time.deltaTime;
            if(_waitTimer>= _totalWaitTime)
            {
                _waiting = false;
                 ChangePatrolPoint();
                setDestination();
            }
        }
    }
    void setDestination()
    {
        if(_patrolPoints !=null)
        {
           // chaecking the points and the target the player would travel
            Vector3 targetVector = _patrolPoints[_currentPatrolIndex].transform.position;
            //setting the destinatiion according to the checkpoints.
            _navMeshAgent.SetDestination(targetVector);
            _travelling = true;
            

        }
    }
   // after reaching path this function would be called to change the paths.
    void ChangePatrolPoint()
    {
        if(UnityEngine.Random.Range(0f,1f)<=_switchprobability)
        {
            _patrolForward = !_patrolForward;
        }
        if(_patrolForward)
        {
            _currentPatrolIndex = (_currentPatrolIndex + 1 )% _patrolPoints.Count;

        }else
        {
             if(--_currentPatrolIndex <0)
            {
                _currentPatrolIndex = _patrolPoints.Count -1;
            }
        }
    }
}
