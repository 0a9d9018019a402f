using UnityEngine;

public class OFFPanel : MonoBehaviour {
    // placehholder for menu gameobject.
    public GameObject menu;
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
public void OK(){
       menu.gameObject.SetActive(false);
       Time.timeScale = 1;
   }
}
