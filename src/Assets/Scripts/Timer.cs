using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    
    public string gameOverScene;
    public float seconds = 7f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down from seconds, 7 by default; at zero the game-over scene loads.
        seconds -= Time.deltaTime;
        if(seconds <= 0)
        {
            SceneManager.LoadScene(gameOverScene);
        }
    }
}
