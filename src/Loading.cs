/*
 * Shows scene loading on a Slider: LoadMap and LoadLevel start either a real asynchronous load or,
 * when Fake is set, a timed fill of the bar, after a one-second wait in both cases.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public Slider slide;
    AsyncOperation ao;
    public bool Fake;
    float FakeFill;
    public int SceneNum;

    void OnEnable()
    {

    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Loads the scene at build index 1.
    /// </summary>
    public void LoadMap()
    {
        if (!Fake)
        {
            StartCoroutine(LoadScene(1));
        }
        else
        {
            StartCoroutine(LoadFakeLevel(1));
        }
    }

    public void LoadLevel(int level)
    {
        if (!Fake)
        {
            StartCoroutine(LoadScene(level));
        }
        else
        {
            StartCoroutine(LoadFakeLevel(level));
        }
    }

    IEnumerator LoadFakeLevel(int level)
    {
        yield return new WaitForSeconds(1f);
        // Adds 0.01 every 0.01 seconds, so filling the bar takes about a hundred steps and at
        // least one second.
        while (slide.value != 1)
        {
            slide.value += .01f;
            yield return new WaitForSeconds(.01f);
        }
        while (slide.value == 1)
        {
            SceneManager.LoadScene(level);//this code is for fake loading screen
            yield return null;
        }
    }

    IEnumerator LoadScene(int level)
    {
        yield return new WaitForSeconds(1f);
        ao = SceneManager.LoadSceneAsync(level);//this code is for real loading screen
        // Holding activation keeps Unity's reported progress at 0.9 once loading finishes, so the
        // check below can show a full bar before switching.
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            slide.value = ao.progress;
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
                slide.value = 1;
            }
            Debug.Log(ao.progress);
            yield return null;
        }
    }

}
