using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChangerUIcode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void scenechanger(int changescene)
        {
        Debug.Log("stage2");
        SceneManager.LoadScene(changescene);
        }

   }
