/*
 * Bobs the object up and down above the point it stood at when Start ran, never dipping below that
 * point.
 */
using UnityEngine;

namespace LordaDex.Examples
{
    public class Bounce : MonoBehaviour
    {
        private Vector3 m_Origin;
        private float m_Offset;

        private void Start()
        {
            m_Origin = transform.position;
            // This gives a random phase from 0 to π, which is one full period of the absolute
            // sine, so each copy bounces out of step with the others.
            m_Offset = Mathf.PI * Random.value;
        }

        private void Update()
        {
            transform.position = m_Origin +
                new Vector3(0, Mathf.Abs(Mathf.Sin(m_Offset + 3f * Time.time)), 0);
        }
    }
}
