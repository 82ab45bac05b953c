/*
 * Picks the background sprite and particle effect for the level read from mainscript.Instance each
 * time the object is enabled; nothing changes when that instance is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
    public Sprite[] pictures;
    public ParticleSystem[] Particles;

    void OnEnable()
    {
        Debug.Log("Hiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiii");
        if (mainscript.Instance != null)
        {
            Debug.Log("Level Num :" + mainscript.Instance.currentLevel);
            // Each sprite covers 20 levels: level 20 gives 0.99, truncated to index 0, and level
            // 21 gives 1.04, index 1; only the upper bound is checked.
            if (pictures.Length > (int)((mainscript.Instance.currentLevel / 20f) - .01f))
                GetComponent<Image>().sprite = pictures[(int)((mainscript.Instance.currentLevel / 20f) - .01f)];
            if (mainscript.Instance.currentLevel > 39 && mainscript.Instance.currentLevel < 59)
            {
                ActivateParticleSytem(0);
            }
            else if (mainscript.Instance.currentLevel > 79 && mainscript.Instance.currentLevel < 101)
            {
                ActivateParticleSytem(1);
            }
        }
    }

    void ActivateParticleSytem(int p)
    {
        for (int i = 0; i < Particles.Length; i++)
        {
            Particles[i].gameObject.SetActive(false);
        }
        Particles[p].gameObject.SetActive(true);
    }


}
