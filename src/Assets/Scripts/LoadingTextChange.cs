/*
 * Shows a loading screen that counts down from timeBetweenTexts and swaps in a new status message
 * each second. When the count reaches zero it loads the scene named in levelName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingTextChange : MonoBehaviour
{
    public float timeBetweenTexts = 6f;
    public Text loadingText;
    public string levelName;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeBetweenTexts -= Time.deltaTime;
        // The checks cascade, so the last threshold passed sets the text. At 3.5 the 5 and 4
        // checks pass, which shows the hat message.
        if(timeBetweenTexts <= 5f)
        {
            loadingText.text = "Pulling out the magnifying glass...";
        }
        if(timeBetweenTexts <= 4f)
        {
            loadingText.text = "Putting on the hat...";
        }
        if(timeBetweenTexts <= 3f)
        {
            loadingText.text = "Putting together the big scene...";
        }
        if(timeBetweenTexts <= 2f)
        {
            loadingText.text = "Heading out the door...";
        }
        if(timeBetweenTexts <= 1f)
        {
            loadingText.text = "Loading level...";
        }
        // This load call repeats every frame until the scene change takes effect.
        if(timeBetweenTexts <= 0f)
        {
            SceneManager.LoadScene(levelName);
        }
    }
}
