/*
 * Runs a timed picture cutscene by swapping the textures on one RawImage as runningTime counts
 * down. At the end it closes the cutscene canvas, gives movement back to the player and stops the
 * cutscene audio. Start schedules the audio, Update drives the picture timeline, and
 * isCutsceneRunning guards Update so the sequence runs only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3CutsceneScript : MonoBehaviour
{
    /// <summary>
    /// Seconds left on the cutscene clock. It counts down, and the thresholds in Update are
    /// measured against it.
    /// </summary>
    public float runningTime;
    public bool isCutsceneRunning = true;
    public RawImage rawImage;
    public Texture texture1Fade;
    public Texture texture2Fade;
    public Texture texture3Fade;
    public Texture texture4Fade;
    public Texture texture5;
    public Texture texture6;
    public Texture texture6andhalf;
    public GameObject dialoguePanel;
    public Texture texture6exclamation;
    public Texture texture7Fade;
    public Texture texture8Fade;
    public Texture texture9Fade;
    public Texture texture10Fade;
    public Texture texture11Fade;
    public GameObject canvasToDisable;
    public GameObject playerController;
    public AudioClip audioClip;
    public GameObject audioListener;
    // Start is called before the first frame update
    void Start()
    {
        audioListener.GetComponent<AudioSource>().playOnAwake = false;
        audioListener.GetComponent<AudioSource>().clip = audioClip;
        // The clip is scheduled to start 4.25 seconds after Start rather than right away.
        audioListener.GetComponent<AudioSource>().PlayDelayed(4.25f);
        Debug.Log("Cutscene playing right now!");
    }

    // Update is called once per frame
    void Update()
    {
        if(isCutsceneRunning)
        {
            runningTime -= Time.deltaTime;
            // These checks are not exclusive: every threshold that has been passed assigns its
            // texture in turn, so the lowest one wins. At 8.6, for example, the 9 and 8.75 checks
            // pass and 8.5 does not, so texture3Fade shows.
            if(runningTime <= 9.5f)
            {
                rawImage.texture = texture1Fade;
            }
            if(runningTime <= 9f)
            {
                rawImage.texture = texture2Fade;
            }
            if(runningTime <= 8.75f)
            {
                rawImage.texture = texture3Fade;
            }
            if(runningTime <= 8.5f)
            {
                rawImage.texture = texture4Fade;
            }
            if(runningTime <= 8.25f)
            {
                rawImage.texture = texture5;
            }
            if(runningTime <= 6.5f)
            {
                rawImage.texture = texture6;
            }
            // The dialogue panel is visible only while the clock is between 5.25 and 3.25. Below
            // 3.25 the next block hides it again in the same frame.
            if(runningTime <= 5.25f)
            {
                rawImage.texture = texture6andhalf;
                dialoguePanel.SetActive(true);
            }
            if(runningTime <= 3.25f)
            {
                rawImage.texture = texture6exclamation;
                dialoguePanel.SetActive(false);
            }
            if(runningTime <= 2.5f)
            {
                rawImage.texture = texture7Fade;
            }
            if(runningTime <= 2.25f)
            {
                rawImage.texture = texture8Fade;
            }
            if(runningTime <= 2f)
            {
                rawImage.texture = texture9Fade;
            }
            if(runningTime <= 1.75f)
            {
                rawImage.texture = texture10Fade;
            }
            if(runningTime <= 1.5f)
            {
                rawImage.texture = texture11Fade;
            }
            // The final step runs once. Clearing isCutsceneRunning stops all further Update work,
            // so the canvas, movement and audio changes are not repeated.
            if(runningTime <= .75f)
            {
                canvasToDisable.SetActive(false);
                playerController.GetComponent<TPMPlayerMove>().enabled = true;
                audioListener.GetComponent<AudioSource>().Stop();
                runningTime++;
                isCutsceneRunning = false;
            }
            // If runningTime starts at 11 or more, it drops by an extra second each frame until it
            // falls below 11.
            if(runningTime >= 11f)
            {
                runningTime--;
            }
        }
    }
}
