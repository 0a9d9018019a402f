/*
 * Its back method replaces the current scene with the scene named MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class backtomainmenu : MonoBehaviour
{
    public void back()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
