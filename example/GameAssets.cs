// The Unity player's part that its asset files would hold: the Resources prefabs and the scenes,
// with only the objects, fields and names that the scripts use. Art is a named blank placeholder.
using System.Linq;
using Assets.Scripts.Common;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameAssets
{
    static scr_Audio audio;

    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    static T Art<T>(string name) where T : Object, new() => new T { name = name };

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button wired to its handler and to the click sound, as the prefab's inspector would be.</summary>
    static Button Btn(GameObject go, UnityAction handler)
    {
        var button = go.AddComponent<Button>();
        if (handler != null) button.onClick.AddPersistentListener(handler);
        button.onClick.AddPersistentListener(audio.Button);
        return button;
    }

    static Button Btn(string name, GameObject parent, UnityAction handler, bool active = true) => Btn(Obj(name, parent, active: active), handler);

    /// <summary>A settings switch: its image, its state script with on and off sprites, and its button.</summary>
    static void Switch<T>(string name, GameObject parent, System.Func<T, UnityAction> click) where T : MonoBehaviour, new()
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        var state = go.AddComponent<T>();
        typeof(T).GetField("sprite_On").SetValue(state, Art<Sprite>(name.ToLower() + "_on"));
        typeof(T).GetField("sprite_Off").SetValue(state, Art<Sprite>(name.ToLower() + "_off"));
        Btn(go, click(state));
    }

    static ParticleSystem Particles(GameObject go, float duration, bool playOnAwake = true, bool loop = false)
    {
        var particles = go.AddComponent<ParticleSystem>();
        particles.duration = duration; particles.playOnAwake = playOnAwake; particles.loop = loop;
        return particles;
    }

    public static void AddPrefabs()
    {
        Engine.AddPrefab("SwitchSceneDontDestroy", () =>
        {
            var go = Obj("SwitchSceneDontDestroy");
            audio = go.AddComponent<scr_Audio>();
            audio.as_audShot = go.AddComponent<AudioSource>();
            audio.as_bg = go.AddComponent<AudioSource>();
            audio.as_bg.clip = Art<AudioClip>("bgm");
            foreach (var field in typeof(scr_Audio).GetFields().Where(f => f.FieldType == typeof(AudioClip) && !f.IsStatic))
                field.SetValue(audio, Art<AudioClip>(field.Name.Substring(3).TrimEnd('_')));
            return go;
        });
        Engine.AddPrefab("androidReceiverObj", () =>
        {
            var go = Obj("androidReceiverObj");
            go.AddComponent<AndroidUtil>();
            return go;
        });
        Engine.AddPrefab("Canvas", Canvas);
        Engine.AddPrefab("Pen_New", () =>
        {
            var go = Obj("Pen_New");
            var pen = Obj("pen", go);
            pen.AddComponent<MeshRenderer>();
            foreach (string part in new[] { "yanliaozhuti", "对象001", "对象002", "对象003" })
                Obj(part, pen).AddComponent<MeshRenderer>();
            Particles(Obj("star", go), 1, false, true);
            return go;
        });
        Engine.AddPrefab("DieParticle", () =>
        {
            var go = Obj("DieParticle");
            Particles(go, 1);
            go.AddComponent<ParticleSystemRenderer>();
            go.AddComponent<CFX_AutoDestructShuriken>();
            return go;
        });
        Engine.AddPrefab("CFX3_MagicAura_A_Runic", () =>
        {
            var go = Obj("CFX3_MagicAura_A_Runic");
            Particles(go, 2);
            go.AddComponent<CFX_AutoDestructShuriken>();
            go.AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
            return go;
        });
    }

    static GameObject Canvas()
    {
        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        var ui = canvas.AddComponent<UISetting>();
        ui.Gold = Obj("Gold", canvas);
        Label("Count", ui.Gold, "0");
        ui.sld = Obj("Progress", canvas).AddComponent<Slider>();
        ui.levelText = Label("Level", canvas);
        Btn("Setting", canvas, ui.OpenSetting);
        Btn("Restart", canvas, ui.ReGame);

        ui.SettingPanel = Obj("SettingPanel", canvas, active: false);
        Switch<MusicState>("Music", ui.SettingPanel, s => s.ClickBgm);
        Switch<SoundState>("Sound", ui.SettingPanel, s => s.ClickSounds);
        Switch<VibrateState>("Vibrate", ui.SettingPanel, s => s.ClickVibrate);
        Btn("Close", ui.SettingPanel, ui.CloseSettingsPanel);

        var complete = Obj("LevelComplete", canvas, active: false);
        var succeed = complete.AddComponent<SucceedPanel>();
        var delay = complete.AddComponent<DelayShowBtn>();
        succeed.AdButton = Btn("AdButton", complete, succeed.AudioAd, false);
        succeed.AdButton.gameObject.AddComponent<GraphicsAnim>();
        delay.btns = new[] { Btn("Next", complete, succeed.NextDirectLy, false), succeed.AdButton };
        delay.delayTime = 1;
        ui.succeedLevelText = Label("Level", complete);
        ui._addCoinsCount = Label("Award", complete);

        var fail = Obj("LevelFail", canvas, active: false);
        var panel = fail.AddComponent<FailPanel>();
        ui.failureLevelText = Label("Level", fail);
        var survive = Obj("Survive", fail, active: false);
        panel.RegamePercent = Label("Percent", survive);
        panel.CountDown = Label("CountDown", survive);
        panel.suviveButton = Btn("Coins", survive, panel.ContinueByCoins);
        panel.adSuviveButton = Btn("Ad", survive, panel.ContinueByAd);
        Btn("Skip", survive, panel.Skip);
        var failure = Obj("Failure", fail, active: false);
        panel.OverPercent = Label("Percent", failure);
        Btn("Regame", failure, panel.Regame);

        var comment = Obj("Comment", canvas);
        ui.comment = comment.transform;
        ui.mask = Obj("Mask", comment);
        ui.mask.AddComponent<Image>();
        var box = Obj("Comment", comment);
        box.AddComponent<anim_Popup>();
        Btn("Yes", box, null);
        Btn("No", box, null);

        var fade = Obj("Fade", canvas);
        fade.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        fade.AddComponent<Scr_Fade>();
        Obj("EventSystem", canvas).AddComponent<EventSystem>();
        return canvas;
    }

    public static void BuildScene(int index)
    {
        if (index == 60) { Demos(); return; }
        Obj("LevelSetting").AddComponent<LevelSetting>();
        Obj("Main Camera", position: new Vector3(0, 3, -4)).AddComponent<CamFollower>();
        var path = Path("Path", Enumerable.Range(0, 11).Select(i => new Vector3(0, 0, i)).ToArray());

        var player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<MeshRenderer>().sharedMaterial.color = new Color(1, 0.5f, 0);
        player.AddComponent<Collider>().radius = 0.2f;
        var move = player.AddComponent<splineMove>();
        move.pathContainer = path;
        move.speed = 1.5f;
        Obj("Shadow", player);
        var party = Obj("Celebration", player, active: false);
        for (int i = 0; i < 3; i++) Obj("Confetti " + i, party, new Vector3(i - 1, 0, 0));

        Obstacle("Obstacle", new Vector3(1, 0, 5), 0, true);
        Obstacle("Obstacle 2", new Vector3(-1, 0, 7.5f), 250, false);

        var finish = Obj("Finish", position: new Vector3(0, 0, 8.5f));
        finish.AddComponent<finishTrigger>().player = player;
        finish.AddComponent<Collider>().radius = 0.3f;

        Obj("TerrainPatchGreen", position: new Vector3(0, -0.5f, 5)).AddComponent<MeshRenderer>();
        var bar = Obj("Color", position: new Vector3(2, 0, 5));
        bar.tag = "Color";
        bar.transform.localScale = new Vector3(1, 1, 2.2f);
        var decoration = Obj("Decoration", position: new Vector3(-2, 1, 5)).AddComponent<RotationHelper>();
        decoration.duration = 2;
        decoration.rotation = 360;
    }

    /// <summary>An arm whose collider sweeps across the path as it turns.</summary>
    static void Obstacle(string name, Vector3 pivot, float angle, bool clockwise)
    {
        var obstacle = Obj(name, position: pivot);
        obstacle.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
        var rotator = obstacle.AddComponent<obstacleRotator>();
        rotator.rotateClockWise = clockwise;
        rotator.rotateAntiClockwise = !clockwise;
        rotator.rotationSpeed = 1;
        var arm = obstacle.AddComponent<Collider>();
        arm.center = new Vector3(-1, 0, 0);
        arm.radius = 0.2f;
    }

    static PathManager Path(string name, Vector3[] points)
    {
        var path = Obj(name).AddComponent<PathManager>();
        for (int i = 0; i < points.Length; i++) Obj("Waypoint " + i, path.gameObject, points[i]);
        return path;
    }

    static void Demos()
    {
        var camera = Obj("Main Camera");
        var cameraMove = camera.AddComponent<splineMove>();
        cameraMove.pathContainer = Path("Camera Path", new[] { new Vector3(0, 5, -5), new Vector3(5, 5, 0), new Vector3(0, 5, 5) });
        cameraMove.speed = 4;
        camera.AddComponent<CameraInputDemo>();

        var car = Obj("Car");
        var carMove = car.AddComponent<splineMove>();
        carMove.pathContainer = Path("Car Path", new[] { new Vector3(-5, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 5) });
        carMove.speed = 2;
        car.AddComponent<Animator>();
        car.AddComponent<PathInputDemo>();

        var cube = Obj("Cube");
        cube.AddComponent<Rigidbody>();
        cube.AddComponent<playerController>().target = Enumerable.Range(0, 3)
            .Select(i => Obj("Target " + i, position: new Vector3(3 * i, 0, 8)).transform).ToArray();
    }
}
