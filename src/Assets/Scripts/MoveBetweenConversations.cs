using UnityEngine;

public class MoveBetweenConversations : MonoBehaviour
{
    public GameObject thisPanel;
    public GameObject nextPanel;
    public AudioClip audioClip;
    public GameObject audioListener;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Enter shows the next panel before hiding this one, then plays the transition clip.
        // Inactive objects get no Update, so this panel stops reacting once hidden.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            nextPanel.SetActive(true);
            thisPanel.SetActive(false);
            audioListener.GetComponent<AudioSource>().clip = audioClip;
            audioListener.GetComponent<AudioSource>().Play();
        }
    }
}
