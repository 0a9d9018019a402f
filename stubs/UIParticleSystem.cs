/*
 * Stand-in for the UI particle effect: it draws particles on the canvas, and there is no renderer
 * here, so it has nothing to do; the shop turns it on and off.
 */
using UnityEngine;

public class UIParticleSystem : MonoBehaviour
{
}
