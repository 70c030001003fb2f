// Scene "main" built in code, as the Unity scene holds it; art and sound are blank named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene "main" and keeps the scene's key objects in static fields so the host and the tests
/// can reach them. Build runs again on every load and overwrites the fields, so Program.Command can
/// tell that the scene was reloaded when game no longer holds the same instance.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// The index sets both where a segment sits (i × 72°) and which colour a piece gets ((i − 1) %
    /// 5). For example, pieces 1 and 6 are both red, and the purple segment sits at 288°.
    /// </summary>
    public static readonly string[] colours = { "red", "yellow", "green", "blue", "purple" };
    public static GameManageScript game;
    public static MoveScript left, right;
    public static Transform ring;
    public static Animator shaker;

    static GameObject Make(string name, GameObject parent = null, string tag = null)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the scene root. The parent is set before any
        // position, so later positions are given in world terms.
        obj.transform.parent = parent?.transform;
        return obj;
    }

    static GameObject Label(string name, GameObject parent = null)
    {
        GameObject obj = Make(name, parent);
        // Screen and the tests read every score field through GetComponent<Text>(), so each of
        // them has to be made by Label.
        obj.AddComponent<Text>().text = "0";
        return obj;
    }

    public static void Build()
    {
        GameObject manager = Make("GameManager", null, "gamemanager");
        manager.AddComponent<AudioSource>();
        game = manager.AddComponent<GameManageScript>();
        game.spawnPoint = Make("SpawnPoint").transform;
        game.parentPlayer = Make("Players").transform;
        game.playBg = Make("StartScreen");
        game.gameoverbg = Make("GameOverScreen");
        // The game-over labels made below are children of this object, so they are hidden with it
        // because activeInHierarchy follows the parent.
        game.gameoverbg.SetActive(false);
        game.buttonPanel = Make("ButtonPanel");
        game.buttonPanel.SetActive(false);
        left = Make("LeftButton", game.buttonPanel).AddComponent<MoveScript>();
        // The direction sets which way the ring turns. In ScriptTests, pressing either button sets
        // the turn, and a release stops it.
        left.direction = 1;
        right = Make("RightButton", game.buttonPanel).AddComponent<MoveScript>();
        right.direction = -1;
        // Five textures, background1 to background5. The test expects backgroundHandle to pick one
        // of them.
        game.background = Enumerable.Range(1, 5).Select(i => new Texture { name = "background" + i }).ToArray();
        game.backgroudnHolder = Make("Background");
        game.backgroudnHolder.AddComponent<RawImage>();
        game.createPlayerSound = new AudioClip { name = "create" };
        game.effectSound = new AudioClip { name = "effect" };
        game.vibrationSound = new AudioClip { name = "vibration" };
        game.mainScoreShow = Label("Score");
        game.gameOverScoreShow = Label("GameOverScore", game.gameoverbg);
        game.highScoreShow = Label("HighScore", game.gameoverbg);
        game.hint = Make("Hint");
        game.soundOn = new Sprite { name = "soundOn" };
        game.soundOff = new Sprite { name = "soundOff" };
        game.soundButton = Make("SoundButton");
        game.soundButton.AddComponent<Image>();
        game.soundManagerObj = Make("SoundManager");
        // Effects are parented to this object, which is found by its tag "parent".
        Make("Effects", null, "parent");
        // The shaker starts disabled, and a miss turns it on.
        shaker = Make("Shaker", null, "shaker").AddComponent<Animator>();
        shaker.enabled = false;

        GameObject slider = Make("Slider");
        // Going by ScriptTests, the slider value is the ring's turn in degrees per frame: 3 × 60
        // frames gives 180° a second.
        slider.AddComponent<Slider>().value = 3;
        ring = Make("Ring").transform;
        ring.gameObject.AddComponent<CircleMove>().slider = slider;
        // Segment circles of radius 180 on a ring of radius 300 overlap, so the whole circle is covered.
        for (int i = 0; i < colours.Length; i++)
        {
            // Segments are children of the ring, so the ring's turn carries their positions and
            // angles.
            GameObject segment = Make(colours[i], ring.gameObject);
            segment.AddComponent<ColorBox>().colorName = colours[i];
            segment.AddComponent<BoxCollider>().radius = 180;
            // Degrees are converted to radians. For i = 1 that is 72°, which puts the segment near
            // (93, 285).
            double angle = i * 72 * Math.PI / 180;
            segment.transform.position = new Vector3((float)(300 * Math.Cos(angle)), (float)(300 * Math.Sin(angle)), 0);
            // The segment's own turn equals its angle around the centre. A piece given this
            // heading from (0, 0) therefore flies straight at the segment, which is what
            // GameTests.Hit relies on.
            segment.transform.eulerAngles = new Vector3(0, 0, i * 72);
        }

        // Original takes the template out of the live objects, so it never updates or collides.
        // Only copies made by Instantiate do. With time 1, the tests see a copy vanish after 61
        // frames.
        GameObject effect = Frames.Original(Make("Effect"));
        effect.AddComponent<AutoDestroy>().time = 1;
        for (int i = 1; i <= 10; i++)
        {
            GameObject piece = Frames.Original(Make("Piece" + i));
            piece.AddComponent<AutoMove>().effect = effect;
            // Piece 7 gets colours[6 % 5], which is yellow.
            piece.AddComponent<PlayerColorBox>().colorName = colours[(i - 1) % colours.Length];
            // Colliders act as circles, so a piece meets a segment once their centres are closer
            // than 20 + 180 = 200.
            piece.AddComponent<BoxCollider>().radius = 20;
            // The fields sprite1 to sprite10 are set by name. If a public field of that name is
            // missing, GetField gives null and SetValue throws NullReferenceException.
            typeof(GameManageScript).GetField("sprite" + i).SetValue(game, piece);
        }
    }
}
