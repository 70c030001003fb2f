// The host's part: loads scene "main", runs the frames, turns typed commands into taps and prints the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the game as a console loop: each input line becomes one command, followed by a printout of
/// the screen.
/// </summary>
public static class Program
{
    static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        // ReadLine gives null at the end of input, which ends the loop.
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Loads scene "main" and runs its first frame, where Start runs.</summary>
    public static void Start()
    {
        // Load looks up the builder by name, so it must be registered first; an unknown name
        // throws KeyNotFoundException.
        Frames.Register("main", MainScene.Build);
        Frames.Load("main");
        // One frame runs every behaviour's Start before the screen is first read.
        Frames.Step(1);
    }

    /// <summary>Does what the scene's button or touch does, then runs one frame; "wait N" runs N frames.</summary>
    public static void Command(string line)
    {
        // RemoveEmptyEntries lets "wait   5" work. An empty line gives an empty array, so
        // FirstOrDefault is null and the default case prints the help.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameManageScript game = MainScene.game;
        switch (words.FirstOrDefault())
        {
            case "play": game.play(); break;
            case "left": MainScene.left.OnPointerDown(new PointerEventData()); break;
            case "right": MainScene.right.OnPointerDown(new PointerEventData()); break;
            // The release is sent to the left button, whichever button was pressed.
            case "up": MainScene.left.OnPointerUp(new PointerEventData()); break;
            // The guard needs exactly two words and an integer, so "wait" or "wait x" falls to the
            // help. A count of zero or less runs no frame. This case returns without the extra
            // frame the other commands get.
            case "wait" when words.Length == 2 && int.TryParse(words[1], out int frames): Frames.Step(frames); return;
            case "sound": game.soundOnOff(); break;
            case "again": game.playAgain(); break;
            case "rate": game.rating(); break;
            case "more": game.moreGame(); break;
            case "background": game.backgroundHandle(); break;
            case "leaderboard": game.AuthenticateUser(); break;
            default:
                // Unknown commands return before Step, so no frame runs.
                Console.WriteLine("commands: play, left, right, up, wait N (frames, 60 a second), sound, again, rate, more, background, leaderboard");
                return;
        }
        // Scene loads asked for during a frame happen at the end of that Step, so after this frame
        // MainScene.game may already point at a new scene.
        Frames.Step(1);
        if (MainScene.game != game)
            Frames.Step(1); // a scene loaded anew: its first frame runs Start, as Main does
    }

    static string Shown(GameObject obj) { return obj.activeSelf ? "shown" : "hidden"; }

    static string Text(GameObject obj) { return obj.GetComponent<Text>().text; }

    public static string Screen()
    {
        GameManageScript game = MainScene.game;
        // Time comes from frames at 60 a second: frame 90 prints 1.50s.
        string screen = $"time {Frames.frame / 60f:0.00}s  start screen {Shown(game.playBg)}  buttons {Shown(game.buttonPanel)}  game over {Shown(game.gameoverbg)}  hint {Shown(game.hint)}\nscore {Text(game.mainScoreShow)}";
        // The game-over scores are printed only while that screen is shown.
        if (game.gameoverbg.activeSelf)
            screen += $"  game over: score {Text(game.gameOverScoreShow)}  high score {Text(game.highScoreShow)}";
        // The sound icon prints as blank until a sprite is set, and the background prints "none"
        // until a texture is set.
        screen += $"\nsound button {game.soundButton.GetComponent<Image>().sprite?.name}  sound object {(game.soundManagerObj.activeSelf ? "on" : "off")}"
            + $"  background {game.backgroudnHolder.GetComponent<RawImage>().texture?.name ?? "none"}  shake {(MainScene.shaker.enabled ? "on" : "off")}"
            + $"\nring {MainScene.ring.eulerAngles.z:0}°:";
        // Frames.objects holds only live objects in creation order, so segments list red to purple
        // and templates never appear.
        foreach (ColorBox segment in Frames.objects.Select(o => o.GetComponent<ColorBox>()).Where(c => c != null))
            screen += $" {segment.colorName} {segment.transform.eulerAngles.z:0}°";
        foreach (AutoMove piece in Frames.objects.Select(o => o.GetComponent<AutoMove>()).Where(m => m != null))
            screen += $"\npiece {piece.GetComponent<PlayerColorBox>().colorName} at ({piece.transform.position.x:0}, {piece.transform.position.y:0}) heading {piece.transform.eulerAngles.z:0}°";
        // Counts the live copies of the effect.
        return screen + $"\neffects {Frames.objects.Count(o => o.GetComponent<AutoDestroy>() != null)}";
    }
}
