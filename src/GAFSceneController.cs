/*
 * Loads scenes by name, and on any mouse release outside the scene named Main, returns to Main.
 */
using UnityEngine;

public class GAFSceneController : MonoBehaviour
{

    public GAFSceneController()
    {
    }

    public void RunDemoScene(string _SceneName)
    {
        Application.LoadLevel(_SceneName);
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && Application.loadedLevelName!="Main")
        {
            Application.LoadLevel("Main");
        }

    }

}
