using UnityEngine;

public class ObjectPickUp : MonoBehaviour
{
    public GameObject characterOldVersion;
    public GameObject characterNewVersion;
    public AudioClip foundItSound;
    public GameObject audioListener;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Clicking needs a collider on this object. The item hides itself, the character switches to
    /// its found version and the found sound plays.
    /// </summary>
    private void OnMouseDown()
        {
            gameObject.SetActive(false);
            characterNewVersion.SetActive(true);
            characterOldVersion.SetActive(false);
            audioListener.GetComponent<AudioSource>().clip = foundItSound;
            audioListener.GetComponent<AudioSource>().Play();
        }
}
