// Plays Unity's part: builds the game's scenes from the scripts, with the values Unity's inspector
// would hold, and turns commands typed on standard input into frames of the stand-in engine.
// Art and sound are blank placeholders: a Texture or AudioClip with only a name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    // The buttons of the menus, each with its panel and what a Button's OnClick would call
    static Dictionary<string, (GameObject panel, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();

    public static void Main()
    {
        // Scene objects come from Build through Engine.buildScene; the loop then runs one command
        // per input line until standard input ends, when ReadLine gives null.
        Load("Title");
        string line;
        while((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Load(string scene)
    {
        // Set before every load because Engine.Load clears the old objects and calls the builder
        // only when buildScene is set; Engine.Frame also goes through Engine.Load for scenes the
        // scripts request, so Build serves those too.
        Engine.buildScene = Build;
        Engine.Load(scene);
    }

    public static void Run(string line)
    {
        // The position line is printed after a command only when it differs from this one; Where
        // gives null in scenes without an active Detective and Main Camera, such as Title and
        // Loading, so nothing is printed there.
        string before = Where();
        string[] words = line.Split(' ');
        // Everything after the first word, so names with spaces stay whole: "click Main Camera"
        // gives "Main Camera".
        string rest = line.Substring(words[0].Length).Trim();
        switch(words[0])
        {
            case "press":
                // Holding for one frame's time makes Wait run round(0.02 / 0.02) = 1 frame with
                // the key down, then Hold runs a release frame.
                Hold(rest, Time.deltaTime);
                break;
            case "hold":
                // Takes the key and the seconds as the second and third words: "hold W 1" runs 50
                // frames with W down.
                Hold(words[1], float.Parse(words[2]));
                break;
            case "mouse":
                // Engine.Frame sets both axes back to 0 after the frame, so these values act as
                // one frame of mouse movement.
                Engine.mouseX = float.Parse(words[1]);
                Engine.mouseY = float.Parse(words[2]);
                Engine.Frame();
                break;
            case "click":
                // GameObject.Find skips inactive objects, so a hidden object, such as a closed
                // panel, gives the message below.
                GameObject clicked = GameObject.Find(rest);
                if(clicked == null)
                {
                    Console.WriteLine("no active object " + rest);
                    break;
                }
                Engine.Click(clicked);
                Engine.Frame();
                break;
            case "button":
                // A button answers only while its panel is active, so Resume works only with
                // PauseMenu shown; in Title and Loading the dictionary is empty.
                if(!buttons.TryGetValue(rest, out var button) || !button.panel.activeSelf)
                {
                    Console.WriteLine("no button " + rest + " showing");
                    break;
                }
                button.click();
                Engine.Frame();
                break;
            case "wait":
                Wait(float.Parse(rest));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        string after = Where();
        if(after != null && after != before)
        {
            Console.WriteLine(after);
        }
    }

    static void Hold(string key, float seconds)
    {
        // Enum.TryParse is case-sensitive here, so key names must match KeyCode members as
        // written, such as Return or W.
        if(!Enum.TryParse(key, out KeyCode code))
        {
            Console.WriteLine("unknown key " + key);
            return;
        }
        Engine.keys.Add(code);
        Wait(seconds);
        // The key is removed before one last frame, so that frame sees it up while Engine.lastKeys
        // still holds it, which is what GetKeyUp reports.
        Engine.keys.Remove(code);
        Engine.Frame();
    }

    static void Wait(float seconds)
    {
        // The frame count is the seconds over the 0.02 s frame time, rounded: 2.5 s gives 125
        // frames, and a wait of 0.005 s gives none.
        for(int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
        {
            Engine.Frame();
        }
    }

    static string Where()
    {
        GameObject detective = GameObject.Find("Detective"), camera = GameObject.Find("Main Camera");
        return detective == null || camera == null ? null : $"Detective at {detective.transform.position}, Main Camera at {camera.transform.position}";
    }

    // An object at a place on the ground, shown or hidden
    static GameObject Place(string name, bool shown = true, float x = 0, float z = 0)
    {
        // Each new GameObject adds itself to Engine.objects, the current scene; y is 0, so every
        // placed object stands on the ground.
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        // Hiding here is not printed, because Engine.Load clears what was said once the build is
        // done.
        o.SetActive(shown);
        return o;
    }

    // A person a few units from the Detective whose click opens its hidden panel
    static GameObject Person(string name, float x, string panel, GameObject detective)
    {
        // The person stands at (x, 0, 2) with its panel hidden at the origin; the panel is
        // returned so that callers add the conversation scripts to it, and Engine.Frame runs those
        // only while the panel is shown.
        StartConversation start = Place(name, true, x, 2).AddComponent<StartConversation>();
        start.panel = Place(panel, false);
        start.playerController = detective;
        return start.panel;
    }

    static void Build(string scene)
    {
        // Cleared so that the buttons of an unloaded level stop answering in the next scene.
        buttons.Clear();
        if(scene == "Title")
        {
            GameObject menu = Place("Menu");
            menu.AddComponent<StartGameFromMenu>().LoadingScreen = "Loading";
            menu.AddComponent<CrashGame>();
        }
        if(scene == "Loading")
        {
            Text text = Place("LoadingText").AddComponent<Text>();
            LoadingTextChange loader = Place("Loader").AddComponent<LoadingTextChange>();
            loader.loadingText = text;
            loader.levelName = "Level1";
        }
        // Any other name, such as GameOver, builds nothing and leaves an empty scene.
        if(scene == "Level1" || scene == "Level3")
        {
            Level(scene);
        }
    }

    static void Level(string scene)
    {
        GameObject audio = Place("Audio");
        audio.AddComponent<AudioSource>();
        GameObject detective = Place("Detective");
        detective.AddComponent<CharacterController>();
        TPMPlayerMove move = detective.AddComponent<TPMPlayerMove>();
        move.Speed = 5;
        move.Cam = Place("Main Camera").transform;
        TPMCameraMove orbit = move.Cam.gameObject.AddComponent<TPMCameraMove>();
        // Both fields get the Detective's transform through one chained assignment.
        orbit.lookAt = orbit.Player = detective.transform;
        // -1 has every bit set, so Physics.Raycast's test, mask & 1 << layer, passes for every
        // layer.
        orbit.collisionLayer = -1;
        PlayerMove legs = detective.AddComponent<PlayerMove>();
        legs.legsWalk = Place("LegsWalk", false);
        legs.legsStill = Place("LegsStill");
        detective.AddComponent<PortalEntered>().nextLevel = "Level3";
        PauseGame pause = detective.AddComponent<PauseGame>();
        GameObject menu = pause.pauseMenu = Place("PauseMenu", false);
        pause.playerController = detective;
        detective.AddComponent<CrashGame>();

        BtnControls controls = menu.AddComponent<BtnControls>();
        GameObject settings = Place("SettingsPanel", false), quit = Place("QuitDialog", false);
        // Resume calls two methods in order: the PauseGame one on the Detective, then the menu's
        // own cancel for the pause panel.
        buttons["Resume"] = (menu, () => { pause.enableControllerMove(); controls.cancelUiTask(menu); });
        buttons["Settings"] = (menu, () => controls.openSettingsPanel(settings));
        buttons["Quit"] = (menu, () => controls.openQuitDialog(quit));
        // The screen buttons hold BtnControls method groups directly, since these take no panel
        // argument.
        buttons["1080p"] = (settings, controls.enterFullscreen1080p);
        buttons["900p"] = (settings, controls.enterFullscreen900p);
        buttons["768p"] = (settings, controls.enterFullscreen768p);
        buttons["Ultrawide"] = (settings, controls.enterFullscreenUltrawide);
        buttons["Window"] = (settings, controls.enterWindowMode);
        buttons["Close"] = (settings, () => controls.cancelUiTask(settings));
        buttons["Yes"] = (quit, () => controls.quitGame("Title"));
        buttons["No"] = (quit, () => controls.cancelUiTask(quit));

        if(scene == "Level1")
        {
            GameObject model = Place("DetectiveModel"), withGlass = Place("DetectiveWithGlass", false);
            // ChangeCharacter sits on the hidden DetectiveWithGlass, so Engine.Frame gives it no
            // Start or Update until that object is shown.
            ChangeCharacter change = withGlass.AddComponent<ChangeCharacter>();
            change.characterOld = withGlass;
            change.characterNew = Place("DetectiveWithHat", false);
            change.portal = Place("Portal", false, 0, 10);
            Collider portal = change.portal.AddComponent<Collider>();
            // The 2×2×2 trigger at (0, 0, 10) spans z 9 to 11; against the Detective's default
            // 1-unit CharacterController box on the line x = 0, it overlaps once the Detective's z
            // passes 8.5.
            portal.size = new Vector3(2, 2, 2);
            portal.isTrigger = true;
            // To the Detective's left, nearer than the camera's distance
            Place("Wall", true, -5).AddComponent<Collider>().size = new Vector3(1, 10, 30);

            GameObject talk1 = Person("Witness", 4, "Talk1", detective), talk2 = Place("Talk2", false);
            // The conversation scripts go on the panels themselves, so each runs only while its
            // panel is shown.
            MoveBetweenConversations next = talk1.AddComponent<MoveBetweenConversations>();
            next.thisPanel = talk1;
            next.nextPanel = talk2;
            next.audioClip = new AudioClip { name = "Blip" };
            next.audioListener = audio;
            EndConversationWithSound end = talk2.AddComponent<EndConversationWithSound>();
            end.thisPanel = talk2;
            end.playerController = detective;
            end.audioClip = new AudioClip { name = "Clue" };
            end.audioListener = audio;

            ObjectPickUp glass = Place("MagnifyingGlass").AddComponent<ObjectPickUp>();
            glass.characterOldVersion = model;
            glass.characterNewVersion = withGlass;
            glass.foundItSound = new AudioClip { name = "FoundIt" };
            glass.audioListener = audio;
            return;
        }

        // Level3: the cutscene lets the Detective walk
        move.enabled = false;
        // A second AudioSource on its own object, passed below as secondAudioListener, so its
        // plays print under the name Music.
        GameObject music = Place("Music");
        music.AddComponent<AudioSource>();
        Level3CutsceneScript cutscene = Place("Cutscene").AddComponent<Level3CutsceneScript>();
        cutscene.rawImage = cutscene.gameObject.AddComponent<RawImage>();
        // 11 seconds is 550 frames at 0.02 s.
        cutscene.runningTime = 11;
        // Every public Texture field of Level3CutsceneScript gets a blank Texture named after the
        // field, so each texture change prints the field's name, such as texture11Fade.
        foreach(var field in typeof(Level3CutsceneScript).GetFields().Where(f => f.FieldType == typeof(Texture)))
        {
            field.SetValue(cutscene, new Texture { name = field.Name });
        }
        cutscene.dialoguePanel = Place("CutsceneDialogue", false);
        cutscene.canvasToDisable = Place("CutsceneCanvas");
        cutscene.playerController = detective;
        cutscene.audioClip = new AudioClip { name = "CutsceneMusic" };
        cutscene.audioListener = audio;

        // Suspect and Butler stand on either side of the Detective's start, at x 4 and -4, both at
        // z 2; the Note starts hidden.
        GameObject talk3 = Person("Suspect", 4, "Talk3", detective), talk4 = Person("Butler", -4, "Talk4", detective), note = Place("Note", false);
        EndConversation bye = talk3.AddComponent<EndConversation>();
        bye.thisPanel = talk3;
        bye.playerController = detective;
        bye.audioClip = new AudioClip { name = "Goodbye" };
        bye.audioListener = audio;
        EndConversationWithNote withNote = talk4.AddComponent<EndConversationWithNote>();
        withNote.thisPanel = talk4;
        withNote.note = note;
        withNote.audioClip = new AudioClip { name = "Paper" };
        withNote.audioListener = audio;
        withNote.secondAudio = new AudioClip { name = "Suspense" };
        withNote.secondAudioListener = music;
        // This script sits on the hidden Note, so it runs only after the Note is shown.
        note.AddComponent<EndConversationAndLoadScene>().sceneName = "Title";

        Timer timer = Place("Clock").AddComponent<Timer>();
        timer.gameOverScene = "GameOver";
        // 60 seconds is 3000 frames of 0.02 s.
        timer.seconds = 60;
    }
}
