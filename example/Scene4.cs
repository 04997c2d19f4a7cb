using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
    // Scene 4, the minigame M1: a field about 100 wide and 190 high (items spawn at y 160 in
    // columns x = n*10+5, enemies at y 190); the player starts at (50, 20) below them.
    static void Scene4()
    {
        GameObject cam = Build.Make("M1_Cam", new Vector3(50, 95, -100));
        cam.AddComponent<Camera>();
        cam.AddComponent<M1_CamController>();

        // The scrolling backgrounds (150 high, looping), the star overlays, the bricks that pass
        // at the change and the black sprites that turn into the sunrise; the music fades with Areas.
        GameObject areas = Build.Make("Areas");
        M1_BackgroundController bg = areas.AddComponent<M1_BackgroundController>();
        bg.background = new[] { M1Sprite("Background_0", 75, areas, "M1_Himmel"), M1Sprite("Background_1", 225, areas, "M1_Himmel") };
        bg.overlay = new[] { M1Sprite("Background_0_Overlay", 75, areas, "M1_Sterne", false), M1Sprite("Background_1_Overlay", 225, areas, "M1_Sterne", false) };
        bg.backstein = new[] { M1Sprite("Backstein_0", 210, areas, "M1_Backstein"), M1Sprite("Backstein_1", 280, areas, "M1_Backstein"), M1Sprite("Backstein_2", 350, areas, "M1_Backstein") };
        bg.blackSprite_0 = M1Sprite("BlackSprite_0", 75, areas, "M1_Schwarz", false);
        bg.blackSprite_1 = M1Sprite("BlackSprite_1", 225, areas, "M1_Schwarz", false);
        bg.blackSprite_0.GetComponent<SpriteRenderer>().color = bg.blackSprite_1.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        R1_AudioScript music = Build.Audio(Build.Make("Music", parent: areas.transform), "M1_Musik");
        R1_AudioScript areasAudio = areas.AddComponent<R1_AudioScript>();
        areasAudio.audioSource = music.audioSource;
        areasAudio.clip = music.clip;

        // Sounds that the scripts look up by name.
        Build.Audio(Build.Make("SantaFade"), "M1_SantaFade");
        Build.Audio(Build.Make("DonnyPickUpLife"), "M1_PickUpLife");

        // A small box (3), so that between the columns of the 6 wide items (x = 10, 20, ...) nothing
        // that falls touches the player; what is aimed at him does.
        GameObject player = Build.Make("Player", new Vector3(50, 20, 0), tag: "Player");
        player.AddComponent<SpriteRenderer>().sprite = Build.Sprite("M1_Donny");
        player.AddComponent<Collider2D>().size = new Vector2(3, 3);
        GameObject bolt = M1Item("Bolt", Host.Prefab("Bolt"), 2, 4);
        bolt.tag = "BoltPlayer";
        bolt.AddComponent<BoltController>();
        bolt.AddComponent<SceneControlling_DestryerScript>();   // fired while the scene fades in, it lands in scene 0
        player.AddComponent<PlayerController>().bolt = bolt;

        EnemyController enemy = Build.Make("Enemy").AddComponent<EnemyController>();
        enemy.mixer = new AudioMixer { name = "M1_Mixer" };
        enemy.presentSprite = new Sprite[5];
        for (int i = 0; i < 5; i++) enemy.presentSprite[i] = Build.Sprite("Geschenk_" + i);
        enemy.socke = M1Present("Socke", "Present", 10);
        enemy.fragilePresent = M1Present("FragilePresent", "BluePresent", 20);
        enemy.comet = M1Present("Komet", "Present", 10);
        enemy.healthItem = M1Item("HealthItem", Host.Prefab("HealthItem"), 6, 6);
        enemy.healthItem.AddComponent<M1_HealthItemController>();

        GameObject aimed = M1Item("RentierShot", Host.Prefab("RentierShot"), 2, 2);
        aimed.AddComponent<M1_AimedShotController>().speed = 30;
        enemy.rentier = M1Fiend<M1_RentierController>("Rentier", 12, 10, 30, aimed, "Rentier_BoltSpawn", new Vector3(0, -6, 0));
        enemy.rentier.GetComponent<M1_RentierController>().randomPositionListSize = 5;

        GameObject santaBolt = M1Item("SantaBolt", Host.Prefab("SantaBolt"), 2, 4);
        santaBolt.AddComponent<SantaBoltController>();
        enemy.santa = M1Fiend<M1_SantaController>("Santa", 20, 14, 100, santaBolt,
            "BoltSpawn_0", new Vector3(-15, -8, 0), "BoltSpawn_1", new Vector3(0, -8, 0), "BoltSpawn_2", new Vector3(15, -8, 0));
        M1_SantaController santa = enemy.santa.GetComponent<M1_SantaController>();
        santa.positions = new[] { new Vector2(55, 130) };

        // The interface: messages, the Santa countdown, the life bar of four heads.
        GameObject canvas = Build.Make("Canvas_M1");
        GameObject end = Build.Make("EndText", parent: canvas.transform);
        Build.Text(end);
        end.AddComponent<M1_TextController>().font = new Font { name = "M1_Font" };
        Build.Text(Build.Make("SantaText", parent: canvas.transform), "Santa kommt in");
        Build.Text(Build.Make("SantaTextCounter", parent: canvas.transform));
        GameObject bar = Build.Make("LifeBar", parent: canvas.transform);
        M1_LifeBarController life = bar.AddComponent<M1_LifeBarController>();
        life.normalHead = Build.Sprite("M1_Kopf");
        life.halfHead = new Sprite[4];
        life.lifeBarImages = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            life.halfHead[i] = Build.Sprite("M1_HalberKopf_" + i);
            life.lifeBarImages[i] = Build.Make("Head_" + i, parent: bar.transform).AddComponent<Image>();
            life.lifeBarImages[i].sprite = life.normalHead;
        }

        // The pause panel and its exit dialog, shown by Escape.
        PauseGame pause = Build.Make("PauseMenu", parent: canvas.transform).AddComponent<PauseGame>();
        pause.panel = Build.Make("PausePanel", parent: canvas.transform).transform;
        pause.Dialog = Build.Make("ExitDialog", parent: pause.panel).transform;
        Build.Text(Build.Make("ButtonResume", parent: pause.panel), "Weiter");
        Build.Text(Build.Make("ButtonMainMenu", parent: pause.panel), "Hauptmenü");
        Build.Text(Build.Make("ButtonExit", parent: pause.panel), "Beenden");
        Build.Text(Build.Make("ButtonConfirmExit", parent: pause.Dialog), "Ja");
        pause.Dialog.gameObject.SetActive(false);
        pause.panel.gameObject.SetActive(false);
        Game.Wire("ButtonResume", click: "PauseMenu:PauseGame.Pause");
        Game.Wire("ButtonMainMenu", click: "PauseMenu:PauseGame.GotoMainMenu");
        Game.Wire("ButtonExit", click: "PauseMenu:PauseGame.PressExit");
        Game.Wire("ButtonConfirmExit", click: "PauseMenu:PauseGame.ConfirmExit");
    }

    static GameObject M1Sprite(string name, float y, GameObject parent, string sprite, bool shown = true)
    {
        SpriteRenderer s = Build.Make(name, new Vector3(50, y, 0), parent.transform).AddComponent<SpriteRenderer>();
        s.sprite = Build.Sprite(sprite);
        s.enabled = shown;
        return s.gameObject;
    }

    // Something that flies or falls: a sprite and a box of w by h.
    static GameObject M1Item(string name, GameObject g, float w, float h)
    {
        g.AddComponent<SpriteRenderer>().sprite = Build.Sprite("M1_" + name);
        g.AddComponent<Collider2D>().size = new Vector2(w, h);
        return g;
    }

    static GameObject M1Present(string name, string tag, int lifePoints)
    {
        GameObject g = M1Item(name, Host.Prefab(name), 6, 6);
        g.tag = tag;
        g.AddComponent<PresentController>().lifePoints = lifePoints;
        return g;
    }

    // An enemy: its sprite, box, shooting sound and life points, the shot it fires and its bolt
    // spawn children (name, offset), each with the sound of a hit.
    static GameObject M1Fiend<T>(string name, float w, float h, int lifePoints, GameObject shot, params object[] spawns) where T : M1_FiendController, new()
    {
        GameObject g = M1Item(name, Host.Prefab(name), w, h);
        Build.Audio(g, "M1_" + name + "_Schuss");
        T f = g.AddComponent<T>();
        f.lifePoints = lifePoints;
        f.speed = 20;
        f.shot = shot;
        f.normalSprite = g.GetComponent<SpriteRenderer>().sprite;
        f.hurtSprite = Build.Sprite("M1_" + name + "_Getroffen");
        f.boltSpawnPosition = new Transform[spawns.Length / 2];
        for (int i = 0; i < spawns.Length; i += 2)
        {
            GameObject spawn = Build.Make((string)spawns[i], (Vector3)spawns[i + 1], g.transform);
            Build.Audio(spawn, "M1_Treffer");
            f.boltSpawnPosition[i / 2] = spawn.transform;
        }
        return g;
    }
}
