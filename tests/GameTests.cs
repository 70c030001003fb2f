/*
 * Drives the whole game through Program's commands and Frames.Step, then checks the scene's
 * objects, saved PlayerPrefs and the console text. The constructor resets every static the game
 * shares: prefs, leaderboard scores, sign-in, ad readiness and Console. It then loads "main", so
 * each test starts on a fresh scene. Play starts a round with a piece ready, and Hit aims that
 * piece at a segment and runs frames until the piece is gone.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Console output is collected here, so tests can look for "sound ...", "ad shown" and error
    /// lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // xUnit makes a new instance for each test, but statics survive between tests, so they are
        // cleared by hand before the scene loads.
        PlayerPrefs.values.Clear();
        PlayGamesPlatform.scores.Clear();
        Social.Active = null;
        Social.localUser.authenticated = false;
        Advertisement.ready = true;
        Console.SetOut(output);
        Program.Start();
    }

    /// <summary>
    /// Read on each use, because "again" replaces the manager.
    /// </summary>
    static GameManageScript game { get { return MainScene.game; } }

    string printed { get { return output.ToString(); } }

    static string Text(GameObject obj) { return obj.GetComponent<Text>().text; }

    /// <summary>
    /// Only the live copies are returned; the templates are not in Frames.objects.
    /// </summary>
    static AutoMove[] Pieces() { return Frames.objects.Select(o => o.GetComponent<AutoMove>()).Where(m => m != null).ToArray(); }

    static GameObject[] Effects() { return Frames.objects.Where(o => o.GetComponent<AutoDestroy>() != null).ToArray(); }

    static void Play()
    {
        Program.Command("play");
        // "play" runs one frame and this runs 59 more. That makes 60, which is the frame on which
        // the first piece appears.
        Frames.Step(59);
    }

    /// <summary>Points the piece that flies next at a segment of its own colour or another, then runs until it meets it.</summary>
    static ColorBox Hit(bool match)
    {
        // The newest piece runs its first frame before its heading is overwritten.
        Frames.Step(1);
        AutoMove piece = Pieces().Single();
        string colour = piece.GetComponent<PlayerColorBox>().colorName;
        // The first segment in creation order whose colour equality agrees with match.
        ColorBox segment = Frames.objects.Select(o => o.GetComponent<ColorBox>()).First(c => c != null && (c.colorName == colour) == match);
        piece.transform.eulerAngles = segment.transform.eulerAngles;
        // At score 0 a piece moves 0.7 a frame and meets a segment 300 away after about 100 units,
        // around 143 frames. The 600-frame cap keeps a piece that never meets anything from
        // looping forever.
        for (int i = 0; i < 600 && Frames.objects.Contains(piece.gameObject); i++)
            Frames.Step(1);
        return segment;
    }

    [Fact]
    public void SceneStartResetsScoreShowsHintAndFollowsSavedSound()
    {
        PlayerPrefs.SetInt("Count", 4);
        PlayerPrefs.SetInt("Sound", 1);
        // Loads the scene again, so its Start reads the saved Count 4 and Sound 1. Sound 1 means
        // sound off.
        Program.Start();
        Assert.Equal("0", Text(game.mainScoreShow));
        Assert.True(game.hint.activeSelf);
        Assert.Equal("soundOff", game.soundButton.GetComponent<Image>().sprite.name);
        Assert.False(game.soundManagerObj.activeSelf);
    }

    [Fact]
    public void PlayShowsButtonsThenSpawnsAPieceASecondLater()
    {
        Program.Command("play");
        Assert.False(game.playBg.activeSelf);
        Assert.False(game.gameoverbg.activeSelf);
        Assert.True(game.buttonPanel.activeSelf);
        // "play" already ran one frame, so 58 more still show no piece and the next frame, the
        // 60th, spawns it.
        Frames.Step(58);
        Assert.Empty(Pieces());
        Frames.Step(1);
        Transform piece = Pieces().Single().transform;
        Assert.Matches(@"^Piece[1-9]\(Clone\)$", piece.gameObject.name);
        Assert.Same(game.parentPlayer, piece.parent);
        Assert.Equal((0f, 0f), (piece.position.x, piece.position.y));
        Assert.Equal((0.9f, 0.9f, 0.9f), (piece.localScale.x, piece.localScale.y, piece.localScale.z));
        Assert.Contains("sound create", printed);
    }

    [Fact]
    public void MatchScoresSpawnsTheNextPieceAndPlacesAnEffect()
    {
        Play();
        ColorBox segment = Hit(true);
        // Count holds the score, and a match adds 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Count"));
        Assert.Single(Pieces());
        Assert.Contains("sound effect", printed);
        Transform effect = Effects().Single().transform;
        Assert.Same(GameObject.FindGameObjectWithTag("parent").transform, effect.parent);
        Assert.Equal(segment.transform.position.x, effect.position.x, 3);
        Assert.Equal(segment.transform.position.y, effect.position.y, 3);
        Assert.Equal(1f, effect.localScale.x);
        // The score text lags one frame behind Count.
        Frames.Step(1);
        Assert.Equal("1", Text(game.mainScoreShow));
        Assert.False(game.hint.activeSelf);
    }

    [Fact]
    public void EffectRemovesItselfAfterItsTime()
    {
        Play();
        Hit(true);
        // The effect is made in Hit's last frame. It is still there 60 frames later and gone on
        // the 61st.
        Frames.Step(60);
        Assert.Single(Effects());
        Frames.Step(1);
        Assert.Empty(Effects());
    }

    [Fact]
    public void MissShakesThenShowsGameOverWithTheBeatenHighScoreThenAnAd()
    {
        Play();
        Hit(true);
        Hit(false);
        Assert.True(MainScene.shaker.enabled);
        Assert.Contains("sound vibration", printed);
        Assert.Empty(Pieces());
        // A miss waits 60 frames before showing the game-over screen, then 60 more before the ad.
        Frames.Step(59);
        Assert.False(game.gameoverbg.activeSelf);
        Frames.Step(1);
        Assert.True(game.gameoverbg.activeSelf);
        Assert.Equal(("1", "1"), (Text(game.gameOverScoreShow), Text(game.highScoreShow)));
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        Assert.DoesNotContain("ad shown", printed);
        Frames.Step(60);
        Assert.Contains("ad shown", printed);
    }

    [Fact]
    public void MissBelowTheHighScoreKeepsItAndNoAdShowsWhenNoneIsReady()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        Advertisement.ready = false;
        Play();
        Hit(false);
        // 120 frames cover both waits. The lower score leaves HighScore at 5, and no ad prints
        // because none is ready.
        Frames.Step(120);
        Assert.Equal(("0", "5"), (Text(game.gameOverScoreShow), Text(game.highScoreShow)));
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
        Assert.DoesNotContain("ad shown", printed);
    }

    [Fact]
    public void PlayAgainLoadsTheSceneAnewKeepingTheHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 3);
        Play();
        Hit(true);
        GameManageScript old = game;
        // Command runs the reload frame plus one more, so the new scene's Start has run.
        Program.Command("again");
        Assert.DoesNotContain(old.gameObject, Frames.objects);
        Assert.Empty(Pieces());
        Assert.Equal(0, PlayerPrefs.GetInt("Count"));
        Assert.True(game.playBg.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void SoundToggleFlipsSettingIconAndObjectAndSilencesClips()
    {
        Program.Command("sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("soundOff", game.soundButton.GetComponent<Image>().sprite.name);
        Assert.False(game.soundManagerObj.activeSelf);
        Play();
        Hit(true);
        Assert.Equal(1, PlayerPrefs.GetInt("Count"));
        // With sound off, no clip prints at all.
        Assert.DoesNotContain("sound ", printed);
        Program.Command("sound");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("soundOn", game.soundButton.GetComponent<Image>().sprite.name);
        Assert.True(game.soundManagerObj.activeSelf);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheStoreAddresses()
    {
        Program.Command("rate");
        Program.Command("more");
        Assert.Contains("open market://details?id=com.example.colorcircle", printed);
        Assert.Contains("open market://details?id=com.example.musicplayer", printed);
    }

    [Fact]
    public void BackgroundTakesOneOfTheFirstFiveTextures()
    {
        Program.Command("background");
        Assert.Contains(game.backgroudnHolder.GetComponent<RawImage>().texture, game.background.Take(5));
    }

    [Fact]
    public void LeaderboardSignsInPostsTheHighScoreAndShowsIt()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        Program.Command("leaderboard");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 7", printed);
    }

    [Fact]
    public void PostWithoutSignInFailsAndShowsNothing()
    {
        // Without sign-in, ReportScore calls back with false.
        GameManageScript.PostToLeaderboard(3);
        Assert.Contains("error: Unable to post new score to leaderboard", printed);
        Assert.DoesNotContain("leaderboard YOUR_LEADERBOARD_ID", printed);
    }
}
