// The host's part, done as the Unity scenes and the player would: builds the scenes with their
// public fields wired, and feeds the mouse and keys over frames. Shared by the example and the tests.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The splash scene with the objects that outlive it, run until it loads "Menu".</summary>
    public static void Splash()
    {
        // The level is loaded before the objects are made, because LoadLevel destroys every object
        // that is not kept.
        Application.LoadLevel("Scen_0");
        new GameObject("Scen_0_Controller").AddComponent<Scen_0_Controller>();
        Kept("Music").AddComponent<MusicController>();
        Kept("Sound").AddComponent<SoundController>();
        var ads = new GameObject("ManagerGoogle");
        ads.AddComponent<ManagerGoogle>();
        ads.AddComponent<ddol>();
        Engine.Frame();
    }

    static GameObject Kept(string name)
    {
        var g = new GameObject(name);
        g.AddComponent<AudioSource>();
        g.AddComponent<dontdestroyonload>();
        return g;
    }

    /// <summary>The Game 2 scene: pieces in one row, their outline slots in another; runs its first frame.</summary>
    public static Game_2_Controller Game2()
    {
        Application.LoadLevel("Game_2");
        var game = new GameObject("Game_2_Controller").AddComponent<Game_2_Controller>();
        game.fon = new GameObject("fon").AddComponent<Image>();
        var ps = new GameObject("ParticleSystem").AddComponent<ParticleSystem>();
        for (int i = 1; i <= 4; i++)
        {
            // x = 3i - 7.5 gives -4.5, -1.5, 1.5 and 4.5. Pieces sit at y 3 and their outlines at
            // y -3.
            var piece = Picture("insert" + i, game, 3 * i - 7.5f, 3).gameObject;
            piece.tag = "Image_Puzzle";
            // Only the pieces get a Rigidbody, so triggers fire between a piece and a box it
            // overlaps, never between two outlines.
            piece.AddComponent<Rigidbody>();
            var element = piece.AddComponent<PuzzleElementController>();
            element.Game = game;
            element.ps = ps;
            Picture("place" + i, game, 3 * i - 7.5f, -3).gameObject.AddComponent<PlaceElement>();
        }
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        // At z -10 the camera's rays go along +z and reach the boxes at z 0.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var controller = camera.AddComponent<Scen_2_CameraController>();
        controller.Game = game;
        controller.win = new GameObject("win").AddComponent<AudioSource>();
        controller.put = new GameObject("put").AddComponent<AudioSource>();
        // Requires Splash to have run: without the Sound object, Find gives null and GetComponent
        // throws.
        controller.click = GameObject.Find("Sound").GetComponent<SoundController>();
        Engine.Frame();
        return game;
    }

    static Image Picture(string name, Game_2_Controller game, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider>();
        var image = g.AddComponent<Image>();
        // The object's name must equal a public field of Game_2_Controller. Otherwise GetField
        // gives null and SetValue throws.
        typeof(Game_2_Controller).GetField(name).SetValue(game, image);
        return image;
    }

    /// <summary>Presses on the piece, holds while it follows the mouse to the target, releases, lets it settle.</summary>
    public static void Drag(GameObject piece, GameObject target)
    {
        // The press is held for one frame on the piece, so GetMouseButtonDown is true in that
        // frame.
        Input.mousePosition = piece.transform.position;
        Input.mouseHeld = true;
        Engine.Frame();
        Input.mousePosition = target.transform.position;
        // 0.24 s is about 12 frames of 0.02 s with the button held.
        Wait(0.24f);
        Input.mouseHeld = false;
        // 2 s is about 100 frames. At 10 units a second, _returnToStart can cover up to 20 units.
        Wait(2);
    }

    public static void Escape()
    {
        Input.keyPressed = KeyCode.Escape;
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        // The float sum drifts, so a wait may run one frame more than seconds / 0.02. Zero or a
        // negative time runs no frame.
        for (float t = 0; t < seconds; t += Time.deltaTime) Engine.Frame();
    }
}
