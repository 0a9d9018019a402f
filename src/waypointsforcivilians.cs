using UnityEngine;

// marks a patrol point; NPCsimplePetrolpoints walks between their transforms.
public class waypointsforcivilians : MonoBehaviour
{
}
