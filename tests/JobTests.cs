/*
 * xUnit facts and one theory drive the example Game through Play, which sends Console output to a
 * fresh StringWriter, loads a scene and runs typed commands; the tests then check scene names,
 * which objects are shown, positions and printed lines. Helpers find objects by name through
 * GameObject.Find, which sees only active objects, so Shown doubles as a visibility check. Every
 * test but the last begins with Play to rebuild the scene, and later Game.Run calls carry on from
 * that state, adding to the same printed output. The last test starts the built program as a
 * separate process so that its crash ends only that process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/jobs.md, through the example's scenes and commands.
// The engine's state is static, so they stand in one class and run in turn.
public class JobTests
{
    static StringWriter printed;

    // Loads a scene, runs the commands as typed and gives back what was printed
    static string Play(string scene, params string[] commands)
    {
        // A new writer on each Play, so later Game.Run calls in the same test add to it, and
        // checks on printed see only the output since the last Play.
        printed = new StringWriter();
        Console.SetOut(printed);
        Game.Load(scene);
        foreach(string command in commands)
        {
            Game.Run(command);
        }
        return printed.ToString();
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so Shown is false for hidden ones, and At, Walking
    /// and Audio throw on them.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    static string Scene => SceneManager.GetActiveScene().name;
    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static TPMPlayerMove Walking => GameObject.Find("Detective").GetComponent<TPMPlayerMove>();
    static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();

    [Fact]
    public void TitleReturnLoadsTheLoadingScreen()
    {
        Play("Title", "press Return");
        // A scene that a script requests loads at the end of the same Engine.Frame, so the scene
        // is already Loading after the one press.
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void LoadingTextsFollowOneASecondThenLevel1Loads()
    {
        // 2.5 s is 125 frames, by when the second text is expected; the further 3.6 s (180 frames)
        // ends past 6 s, by when all five texts and the Level1 load are expected in order.
        Play("Loading", "wait 2.5");
        Assert.Equal("Putting on the hat...", GameObject.Find("LoadingText").GetComponent<Text>().text);
        Game.Run("wait 3.6");
        string[] texts = { "Pulling out the magnifying glass...", "Putting on the hat...", "Putting together the big scene...", "Heading out the door...", "Loading level..." };
        // Only the LoadingText lines and the scene line are kept, so the check covers both their
        // order and that no other text was printed.
        Assert.Equal(texts.Select(text => "LoadingText text: " + text).Append("scene Level1"), printed.ToString().Split('\n').Where(line => line.StartsWith("LoadingText") || line == "scene Level1"));
    }

    [Fact]
    public void WalkingFollowsTheCameraOnTheGroundButNotInAConversation()
    {
        Play("Level1", "mouse -1125 500", "hold W 1");
        Vector3 walked = At("Detective");
        // The test expects 5 units of walking (50 frames at Speed 5) scaled by cos 40°, about
        // -3.83 on x, with y held at 0.
        Assert.Equal(-5 * MathF.Cos(40 * MathF.PI / 180), walked.x, 2);
        Assert.Equal(0, walked.y);
        Assert.Equal(0, walked.z, 2);
        Assert.True(GameObject.Find("Detective").transform.forward.x < -0.9f);
        Game.Run("click Witness");
        Game.Run("hold W 1");
        Assert.Equal(walked, At("Detective"));
    }

    [Fact]
    public void CameraOrbitsAtItsDistanceWithPitchHeldAndComesInFrontOfTheWall()
    {
        Play("Level1", "mouse -1125 0");
        // The camera is 10 units away on x after the sideways mouse frame; the large vertical
        // moves then test the pitch limits, 50° giving y = 10·sin 50° ≈ 7.66 and the low limit
        // giving y = 0.
        Assert.Equal(10, At("Main Camera").x, 2);
        Game.Run("mouse 0 100000");
        Assert.Equal(10 * MathF.Sin(50 * MathF.PI / 180), At("Main Camera").y, 2);
        Game.Run("mouse 0 -100000");
        Assert.Equal(0, At("Main Camera").y, 2);
        Game.Run("mouse 2250 0");
        // Swung towards the wall, the camera is expected at x -4.5, the face of the wall box that
        // spans -5.5 to -4.5.
        Assert.Equal(-4.5f, At("Main Camera").x, 2);
    }

    [Fact]
    public void LegsWalkWhileAKeyIsHeldAndStandOnRelease()
    {
        // Walking at 0.5 s, still at 1 s, walking again at 1.5 s
        Assert.Equal(2, Regex.Matches(Play("Level1", "hold W 1.6"), "LegsWalk shown").Count);
        Assert.False(Shown("LegsWalk"));
        Assert.True(Shown("LegsStill"));
    }

    [Fact]
    public void ConversationsStopThePlayerAndMoveOnWithSounds()
    {
        Play("Level1", "click Witness");
        Assert.True(Shown("Talk1"));
        Assert.False(Walking.enabled);
        Game.Run("press Return");
        Assert.False(Shown("Talk1"));
        Assert.True(Shown("Talk2"));
        Assert.Contains("Audio plays Blip", printed.ToString());
        Game.Run("press Return");
        Assert.False(Shown("Talk2"));
        Assert.True(Walking.enabled);
        Assert.Contains("Audio plays Clue", printed.ToString());

        // Walking starts disabled in Level3, so the 11-second cutscene runs first; Play replaces
        // printed, so Goodbye is looked for in Level3's output only.
        Play("Level3", "wait 11", "click Suspect", "press Return");
        Assert.False(Shown("Talk3"));
        Assert.True(Walking.enabled);
        Assert.Contains("Audio plays Goodbye", printed.ToString());
    }

    [Fact]
    public void ButlerConversationEndsInANoteWhoseReturnLoadsTheTitle()
    {
        Play("Level3", "click Butler", "press Return");
        Assert.False(Shown("Talk4"));
        Assert.True(Shown("Note"));
        Assert.Contains("Audio plays Paper", printed.ToString());
        Assert.Contains("Music plays Suspense", printed.ToString());
        Game.Run("press Return");
        Assert.Equal("Title", Scene);
    }

    [Fact]
    public void ClueChangesTheCharacterThenReturnShowsThePortalThatLoadsLevel3()
    {
        Play("Level1", "click MagnifyingGlass");
        Assert.False(Shown("MagnifyingGlass"));
        Assert.False(Shown("DetectiveModel"));
        Assert.True(Shown("DetectiveWithGlass"));
        Assert.Contains("Audio plays FoundIt", printed.ToString());
        Game.Run("press Return");
        Assert.False(Shown("DetectiveWithGlass"));
        Assert.True(Shown("DetectiveWithHat"));
        Assert.True(Shown("Portal"));

        // Another trigger on the way does nothing
        Collider puddle = new GameObject("Puddle").AddComponent<Collider>();
        puddle.transform.position = new Vector3(0, 0, 3);
        puddle.isTrigger = true;
        // At Speed 5, the 0.8 s stretch covers 4 units and crosses only the puddle at z 3; the
        // next second brings the total to 9 units, into the portal box from z 9 to 11.
        Game.Run("hold W 0.8");
        Assert.Equal("Level1", Scene);
        Game.Run("hold W 1");
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void CutsceneStepsThroughItsPicturesThenLetsThePlayerWalk()
    {
        Assert.Contains("Audio plays CutsceneMusic in 4.25 s", Play("Level3", "wait 11"));
        Assert.Matches("(?s)CutsceneDialogue shown.*CutsceneDialogue hidden", printed.ToString());
        // Texture names come from Level3CutsceneScript's field names, set by reflection in
        // Game.Level.
        Assert.Equal("texture11Fade", GameObject.Find("Cutscene").GetComponent<RawImage>().texture.name);
        Assert.False(Shown("CutsceneCanvas"));
        Assert.True(Walking.enabled);
        Assert.Equal("CutsceneMusic", Audio("Audio").clip.name);
        Assert.False(Audio("Audio").isPlaying);
    }

    [Fact]
    public void TimerLoadsGameOverWhenItsSecondsRunOut()
    {
        // 59.9 s is 2995 frames, short of the 3000 in 60 seconds; 0.2 s more reaches 3005.
        Play("Level3", "wait 59.9");
        Assert.Equal("Level3", Scene);
        Game.Run("wait 0.2");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void PauseStopsThePlayerAndResumeLetsItWalk()
    {
        Play("Level1", "press Escape");
        Assert.True(Shown("PauseMenu"));
        Assert.False(Walking.enabled);
        Game.Run("button Resume");
        Assert.False(Shown("PauseMenu"));
        Assert.True(Walking.enabled);
    }

    [Fact]
    public void MenusOpenAndCloseTheirPanelsAndQuitToTheTitle()
    {
        Play("Level1", "press Escape", "button Settings");
        Assert.True(Shown("SettingsPanel"));
        Game.Run("button Close");
        Assert.False(Shown("SettingsPanel"));
        Game.Run("button Quit");
        Assert.True(Shown("QuitDialog"));
        Game.Run("button No");
        Assert.False(Shown("QuitDialog"));
        Game.Run("button Quit");
        Game.Run("button Yes");
        Assert.Equal("Title", Scene);
    }

    [Theory]
    [InlineData("1080p", 1920, 1080, true)]
    [InlineData("900p", 1600, 900, true)]
    [InlineData("768p", 1366, 768, true)]
    [InlineData("Ultrawide", 2560, 1080, true)]
    [InlineData("Window", 1080, 500, false)]
    public void ScreenButtonsSetTheirResolutionAndMode(string button, int width, int height, bool fullScreen)
    {
        Play("Level1", "press Escape", "button Settings", "button " + button);
        // Screen's values are static and outlast each test, so each case checks them right after
        // its own button.
        Assert.Equal((width, height, fullScreen), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void F9LogsItsMessageAndCrashesTheGame()
    {
        // Runs the built game as its own process, since a crash through Environment.FailFast ends
        // the whole process; closing standard input ends Main's loop if no crash comes.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Game).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        Process game = Process.Start(start);
        game.StandardInput.WriteLine("press F9");
        game.StandardInput.Close();
        // Output is read to the end before waiting for exit, so a full output pipe cannot stall
        // the child process.
        Assert.Contains("Manually Triggered Function 9 Crash", game.StandardOutput.ReadToEnd());
        game.WaitForExit();
        Assert.NotEqual(0, game.ExitCode);
    }
}
