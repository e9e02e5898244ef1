using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGameFromMenu : MonoBehaviour
{
    public string LoadingScreen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Enter loads the scene whose name is set in LoadingScreen.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(LoadingScreen);
        }
    }
}
