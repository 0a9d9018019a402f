/*
 * Shows up to three health markers for the static Ehealth value and destroys this object when that
 * value reaches zero.
 */
using UnityEngine;

public class damageEnemyScript : MonoBehaviour
{
    public GameObject h1;
    public GameObject h2;
    public GameObject h3;
    /// <summary>
    /// Static, so every instance shares one value, and each instance's Start resets it to 3.
    /// </summary>
    public static int Ehealth;
    // Start is called before the first frame update
    void Start()
    {
        Ehealth = 3;
        h1.gameObject.SetActive(true);
        h2.gameObject.SetActive(true);
        h3.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Values above 3 are clamped so they still show as full health.
        if(Ehealth > 3)
        {
            Ehealth = 3;
        }
        // Example: Ehealth 2 shows h1 and h2 and hides h3; a negative value matches no case and
        // leaves the markers as they were.
        switch (Ehealth)
        {
            case 3:
                h1.gameObject.SetActive(true);
                h2.gameObject.SetActive(true);
                h3.gameObject.SetActive(true);
                break;
            case 2:
                h1.gameObject.SetActive(true);
                h2.gameObject.SetActive(true);
                h3.gameObject.SetActive(false);
                break;
            case 1:
                h1.gameObject.SetActive(true);
                h2.gameObject.SetActive(false);
                h3.gameObject.SetActive(false);
                break;
            case 0:
                h1.gameObject.SetActive(false);
                h2.gameObject.SetActive(false);
                h3.gameObject.SetActive(false);
                Destroy(gameObject);
                break;
        }
    }
}
