/*
 * In the map scene only, sets the target frame rate to 60 and picks the orthographic camera size
 * from the screen's height-to-width ratio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class CameraSize : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("map"))
        {
            Application.targetFrameRate = 60;
            // Height over width, so a 1080x1920 portrait screen gives 1.777..., which rounds to
            // 1.78 and selects size 13.6.
            float screenRatio = (float)Screen.height / Screen.width;

            float roundedRatio = (float)System.Math.Round(screenRatio, 2);
            // Rounding to two places lets the ratio match the listed float constants exactly; a
            // ratio not listed leaves the camera's current size untouched.
            if (roundedRatio == 1.6f)
            {
                GetComponent<Camera>().orthographicSize = 12.23f;
            }
            else if (roundedRatio == 1.78f)
            {
                GetComponent<Camera>().orthographicSize = 13.6f;
            }
            else if (roundedRatio == 1.5f)
            {
                GetComponent<Camera>().orthographicSize = 11.46f;
            }
            else if (roundedRatio == 1.33f)
            {
                GetComponent<Camera>().orthographicSize = 10.16f;
            }
            else if (roundedRatio == 1.67f)
            {
                GetComponent<Camera>().orthographicSize = 12.68f;
            }
            else if (roundedRatio == 1.25f)
            {
                GetComponent<Camera>().orthographicSize = 9.5f;
            }
            else if (roundedRatio == 2.06f)
            {
                GetComponent<Camera>().orthographicSize = 15.7f;
            }
            else if (roundedRatio == 2f)
            {
                GetComponent<Camera>().orthographicSize = 15f;
            }
        }

    }
}
