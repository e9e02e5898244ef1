using UnityEngine;

public class StartConversation : MonoBehaviour
{
    public GameObject panel;
    public GameObject playerController;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Clicking this object's collider opens the dialogue panel and stops player movement.
    /// </summary>
    void OnMouseDown()
    {
        panel.SetActive(true);
        playerController.GetComponent<TPMPlayerMove>().enabled = false;
    }
}
