/*
 * Handlers for UI buttons, each taking its target from the caller: showing or hiding a panel
 * passed in, loading a scene by name, or switching the screen resolution and fullscreen mode. The
 * class keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnControls : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void openSettingsPanel(GameObject settingPanel)
    {
        settingPanel.SetActive(true);
    }

    public void openQuitDialog(GameObject quitDialog)
    {
        quitDialog.SetActive(true);
    }

    public void quitGame(string titleScreen)
    {
        SceneManager.LoadScene(titleScreen);
    }

    /// <summary>
    /// Hides whatever object is passed in, so one handler can close the settings panel, the quit
    /// dialog or any other panel.
    /// </summary>
    public void cancelUiTask(GameObject dialogClose)
    {
        dialogClose.SetActive(false);
    }

    public void enterFullscreen1080p()
    {
        Screen.SetResolution(1920, 1080, true);
    }

    public void enterFullscreen900p()
    {
        Screen.SetResolution(1600, 900, true);
    }

    public void enterFullscreen768p()
    {
        Screen.SetResolution(1366, 768, true);
    }

    public void enterFullscreenUltrawide()
    {
        Screen.SetResolution(2560, 1080, true);
    }

    /// <summary>
    /// Clears the fullscreen flag first, then requests a fixed 1080 by 500 window.
    /// </summary>
    public void enterWindowMode()
    {
        Screen.fullScreen = false;
        Screen.SetResolution(1080, 500, false);
    }
}
