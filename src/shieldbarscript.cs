/*
 * Shows the shared static shield value as an Image fill fraction, and resets the shield to full at
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class shieldbarscript : MonoBehaviour
{
    private Image Shieldbar;
    public static float shield;
    public static float maxShield = 100f;

    void Start()
    {
        Shieldbar = GetComponent<Image>();
        shield = maxShield;
    }

    void Update()
    {
        // Example: shield 50 with maxShield 100 gives a fill of 0.5.
        Shieldbar.fillAmount = shield / maxShield;
        }
}
