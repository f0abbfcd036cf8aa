/*
 * Starts the asynchronous load of the scene index stored in GameMainScript.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour {
    void Start()
    {
        Application.LoadLevelAsync(GameMainScript.main.nextScensIdx);
    }

   
}
