/*
 * Plays one-shot clips through the first AudioSource found on the main camera, reached through the
 * static Instance that Awake sets.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public AudioSource[] audios;
    AudioSource PopUp;
    public AudioClip NoLifesClip;
    public static AudioManager Instance;

    // Use this for initialization
    void Awake () {
        Instance = this;
    }

    void Start()
    {
        audios = Camera.main.GetComponents<AudioSource>();
        // The main camera must carry at least one AudioSource, and PlayPopUpAudio works only after
        // Start has set PopUp.
        PopUp = audios[0];
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void PlayPopUpAudio(AudioClip Clip)
    {
        PopUp.clip = Clip;
        PopUp.loop = false;
        PopUp.Play();
    }
}
