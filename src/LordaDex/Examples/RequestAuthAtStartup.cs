/*
 * Declares a component whose Start method runs no code.
 */
using UnityEngine;

namespace LordaDex.Examples
{
    public class RequestAuthAtStartup : MonoBehaviour
    {
        private void Start()
        {
        }
    }
}
