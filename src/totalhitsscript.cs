using UnityEngine;

public class totalhitsscript : MonoBehaviour
{
    // head shots counted by the weapons.
    public static int headshots;
}
