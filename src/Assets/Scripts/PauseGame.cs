using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject playerController; //controller
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Escape opens the pause menu and disables movement only; time keeps running.
        // enableControllerMove turns movement back on.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            pauseMenu.SetActive(true);
            playerController.GetComponent<TPMPlayerMove>().enabled = false; //disable movement
        }
    }

    public void enableControllerMove()
    {
        playerController.GetComponent<TPMPlayerMove>().enabled = true;
    }
}
