// The player's builder of the "Game" scene (the race): the objects, components and inspector
// fields that the race scripts look up, as the Unity editor would have saved them.
using System.Collections.Generic;
using UnityEngine;

public static class RaceScene
{
    /// <summary>
    /// Makes one object per call; the name is not split into a path, and a null parent makes a
    /// root.
    /// </summary>
    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static void Label(string name, Transform parent, string text) => Make(name, parent).AddComponent<UILabel>().text = text;

    /// <summary>
    /// A button is an object with a BoxCollider, which Look and Find in Program treat as clickable.
    /// </summary>
    static void Button(string name, Transform parent) => Make(name, parent).AddComponent<BoxCollider>();

    /// <summary>
    /// Each name becomes a blank AudioClip, and its position in the array is the clip index that
    /// IceSoundManager plays.
    /// </summary>
    static IceSoundManager.Channel Channel(string name, string[] clips) =>
        new IceSoundManager.Channel { name = name, clips = System.Array.ConvertAll(clips, c => new AudioClip { name = c }) };

    public static void Build()
    {
        // Blank placeholder clips, named as Global lists the sounds and music.
        GameObject sound = Make("SoundManager", null);
        // IceSoundManager compares channel names without case, so later calls may use either
        // spelling of SOUND and MUSIC.
        sound.AddComponent<IceSoundManager>().channels = new[] { Channel(Global.SOUND, Global.GAME_SOUND_NAME), Channel(Global.MUSIC, Global.GAME_MUSIC_NAME) };
        sound.AddComponent<SoundManager>();

        // Game keeps the camera 4 above the water at z 0 and the boat (Prefabs) 15 ahead of it.
        GameObject cam = Make("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 4, 0);
        cam.AddComponent<Camera>();
        // Game sits on the main camera and starts with an empty bombList.
        cam.AddComponent<Game>().bombList = new List<GameObject>();
        Make("SpeedLine", cam.transform).AddComponent<ParticleEmitter>();
        Make("Rain", cam.transform).AddComponent<ParticleEmitter>();
        // Each skybox gets its own material built on the same alpha-blend shader.
        foreach (string sky in new[] { "SkyBoxUp", "SkyBoxDown" })
            Make(sky, cam.transform).AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("iPhone/AlphaBlend_Color")) };

        // The floating coin bonus.
        Transform score = Make("Score", null).transform;
        score.gameObject.AddComponent<UIPanel>();
        Label("Number", score, "");

        Transform ui = Make("GameUI", null).transform;
        ui.gameObject.AddComponent<GameUI>();
        Make("BloodEffect", ui).AddComponent<UISprite>();
        Transform nums = Make("Nums", ui).transform;
        Label("Score", nums, "0");
        Label("Distance", nums, "0");
        // The HUD starts at zero time and a 1x multiplier.
        Label("Time", nums, "00:00:00");
        Label("ScoreTimes", nums, "1x");
        Button("BtnBrake", ui);
        Transform meter = Make("SpeedMeter", ui).transform;
        Label("SpeedNum", meter, "0");
        Label("MaxSpeed", meter, "0");
        Make("SpeedFrame", meter).AddComponent<UISprite>();
        Make("Magnet", ui).AddComponent<UISprite>();
        Make("Invisible", ui).AddComponent<UISprite>();
        Button("PauseLabel", ui);
        Transform life = Make("Life", ui).transform;
        // Life1 to LifeN are numbered from 1, one sprite per life.
        for (int i = 1; i <= Global.MAX_CAR_LIFE_NUM; i++) Make("Life" + i, life).AddComponent<UISprite>();

        // River segments: the pivot is the segment's start and its mesh (child Obj) runs 300 ahead,
        // 11 wide (the banks at x = -5.5 and 5.5). Two of each kind, as a segment can follow itself.
        GameScene scene = Make("GameScene", null).AddComponent<GameScene>();
        // Two segments per kind, so a kind can follow itself while its first copy is still in use.
        scene.scenes = new SceneObject[2 * Global.MAX_SCENE_NUM];
        for (int i = 0; i < scene.scenes.Length; i++)
        {
            // i = 0 gives "Scene1", i = 1 gives "Scene1 (1)", i = 2 gives "Scene2". Both copies of
            // a kind share idx i / 2, counted from 0.
            GameObject seg = Make("Scene" + (i / 2 + 1) + (i % 2 == 0 ? "" : " (1)"), scene.transform);
            // Every segment starts 30 behind the camera.
            seg.transform.position = new Vector3(0, 0, -30);
            scene.scenes[i] = seg.AddComponent<SceneObject>();
            scene.scenes[i].idx = i / 2;
            GameObject mesh = Make("Obj", seg.transform);
            // The mesh centre sits 150 ahead of the pivot, so a 300-long mesh spans the pivot to
            // 300 ahead. At z = -30 that is -30 to 270.
            mesh.transform.localPosition = new Vector3(0, 0, 150);
            mesh.AddComponent<MeshRenderer>().size = new Vector3(11, 1, 300);
        }

        GameObject popup = Make("Popup", null);
        popup.AddComponent<UIPanel>();
        // The UI camera is told apart from the main camera by its tag.
        GameObject uiCam = Make("Camera", popup.transform);
        uiCam.tag = "UICamera";
        uiCam.AddComponent<Camera>();
        // The nested calls build the chain Popup/Camera/Anchor/GameDlg.
        Transform dlg = Make("GameDlg", Make("Anchor", uiCam.transform).transform).transform;
        Make("Background", dlg).AddComponent<UISprite>();
        GameObject loading = Make("Loading", dlg);
        loading.AddComponent<Loading>();
        loading.AddComponent<AsyncLoader>();
        Label("Num", loading.transform, "0");
        GameObject touch = Make("TouchToGo", dlg);
        touch.AddComponent<TouchToGoShow>();
        Label("Hint", touch.transform, "Touch to go");
        GameObject over = Make("DlgOver", dlg);
        over.AddComponent<OverDlg>();
        // These four labels start empty.
        foreach (string n in new[] { "Score", "Distance", "Time", "Gold" }) Label(n, over.transform, "");
        Button("Restart", over.transform);
        Button("Home", over.transform);
        GameObject pause = Make("DlgPause", dlg);
        pause.AddComponent<PauseDlg>();
        // Restart and Home exist under both DlgOver and DlgPause, so a click needs the dialog in
        // its path, e.g. DlgPause/Restart.
        foreach (string n in new[] { "Resume", "Restart", "Home" }) Button(n, pause.transform);
        GameObject rate = Make("RateDlg", dlg);
        rate.AddComponent<RateDlg>();
        Button("Rate", rate.transform);
        Button("Later", rate.transform);
    }
}
