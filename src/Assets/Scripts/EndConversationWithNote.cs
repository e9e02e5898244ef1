/*
 * When Return is pressed, closes the current panel, shows the note and starts two clips at once on
 * two separate audio sources.
 */
using UnityEngine;

public class EndConversationWithNote : MonoBehaviour
{
    public GameObject thisPanel;
    public GameObject note;
    public AudioClip audioClip;
    public GameObject audioListener;
    public AudioClip secondAudio;
    public GameObject secondAudioListener;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Every press of Return repeats the whole switch and restarts both clips.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            thisPanel.SetActive(false);
            note.SetActive(true);
            audioListener.GetComponent<AudioSource>().clip = audioClip;
            audioListener.GetComponent<AudioSource>().Play();
            // The second source plays alongside the first one, so both clips overlap.
            secondAudioListener.GetComponent<AudioSource>().clip = secondAudio;
            secondAudioListener.GetComponent<AudioSource>().Play();
        }
    }
}
