using UnityEngine;

public class EndConversation : MonoBehaviour
{
    public GameObject thisPanel;
    public GameObject playerController;
    public AudioClip audioClip;
    public GameObject audioListener;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Enter closes this panel, gives movement back to the player and plays the closing clip.
        // Setting the clip replaces whatever the source held.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            thisPanel.SetActive(false);
            playerController.GetComponent<TPMPlayerMove>().enabled = true;
            audioListener.GetComponent<AudioSource>().clip = audioClip;
            audioListener.GetComponent<AudioSource>().Play();
        }
    }
}
