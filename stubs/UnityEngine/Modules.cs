// A stand-in for Unity's UI, scene and diagnostics modules, written for this project: not Unity's code.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                // Unlike Unity's Text, each change here also goes to Engine.Say, to be printed at
                // the end of the frame.
                Engine.Say(gameObject.name + " text: ", shown, value);
                shown = value;
            }
        }
    }

    public class RawImage : Component
    {
        Texture shown;

        public Texture texture
        {
            get => shown;
            set
            {
                Engine.Say(gameObject.name + " texture: ", shown?.name, value?.name);
                shown = value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load takes effect at the end of the frame
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}

namespace UnityEngine.Diagnostics
{
    public enum ForcedCrashCategory { Abort }

    public static class Utils
    {
        public static void ForceCrash(ForcedCrashCategory crashCategory)
        {
            Environment.FailFast("ForceCrash: " + crashCategory);
        }
    }
}
