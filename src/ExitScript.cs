/*
 * When Escape is pressed in the scene named Main or level0, the scene loader switches to MainMenu;
 * in any other scene this component leaves the key alone.
 */
using UnityEngine;

public class ExitScript : MonoBehaviour {

	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main")
            {               
                SELNONO_ScenesLoader.Instance.Load_Scene("MainMenu", true);
            }
            else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "level0")
            {
                SELNONO_ScenesLoader.Instance.Load_Scene("MainMenu", true);
            }

        }
    }
}
