/*
 * Builds the start scene in code. Build creates each page as a GameObject, adds that page's
 * manager component, and fills the manager's fields with its rows, arrow markers, linked pages,
 * text components and sounds. The sound object, both cameras, the black screen and the main menu
 * group start active. The settings background, settings hub, its three sub-pages, the quit confirm
 * and the intro start inactive. Rows lays out children of a page, Sounds gives every manager the
 * same source and clips, and ActivePages reads back which pages are on.
 */
using Borealis;

/// <summary>
/// The start scene's objects, made in code since scenes are not written: the main menu with its
/// four rows, the settings hub and its pages, and the quit confirm. Art is left blank.
/// </summary>
public class StartScene
{
    /// <summary>
    /// menu is the main menu's manager. The other fields keep the page objects so the host and
    /// ActivePages can read their state after Build returns.
    /// </summary>
    public MainMenuManager menu;
    public GameObject camera, cameraClone, mainGroup, settingsBG, settingsMenu, quitConfirm;
    public GameObject howToPlay, graphics, audio, intro;

    /// <summary>
    /// Static, so every page, and every scene from repeated Build calls, gets these same three clip
    /// instances.
    /// </summary>
    static readonly AudioClip Select = new AudioClip(), Confirm = new AudioClip(), Cancel = new AudioClip();

    public static StartScene Build()
    {
        var scene = new StartScene();
        // One AudioSource on its own active object is handed to every manager through Sounds, so
        // all pages play through this one source.
        var sound = Make("UISound").AddComponent<AudioSource>();
        scene.camera = Make("MenuCamera");
        scene.cameraClone = Make("MenuCameraClone");
        // The third argument false makes these start switched off.
        scene.settingsBG = Make("SettingsBG", null, false);
        scene.intro = Make("IntroCutScene", null, false);

        scene.mainGroup = Make("MainMenu");
        // The manager is added to mainGroup itself, and that same object is also handed to it as
        // MMUIGrp below.
        var menu = scene.menu = scene.mainGroup.AddComponent<MainMenuManager>();
        menu.camera = scene.camera;
        menu.cameraClone = scene.cameraClone;
        menu.BlackScreen = Make("BlackScreen").AddComponent<SpriteRenderer>();
        menu.IntroCutSceneManager = scene.intro;
        Sounds(menu, sound);
        menu.MMUIGrp = scene.mainGroup;
        menu.SettingsBG = scene.settingsBG;
        // The order sets each row's index. The loop below gives row i menuNum i, so Start is 0 and
        // Credits is 2.
        GameObject[] rows = Rows(scene.mainGroup, "Start", "Settings", "Credits", "Quit");
        menu.startGame = rows[0];
        menu.settings = rows[1];
        menu.credits = rows[2];
        menu.quitGame = rows[3];
        // Every page gets children named Arrow1 and Arrow2, so arrows are told apart by parent,
        // not by name.
        menu.Arrow1 = Make("Arrow1", scene.mainGroup);
        menu.Arrow2 = Make("Arrow2", scene.mainGroup);
        for (int i = 0; i < rows.Length; i++)
        {
            var button = rows[i].AddComponent<MainMenuButtons>();
            button.mgr = menu;
            button.menuNum = i;
        }

        // One chained assignment keeps the hub on the scene and hands it to the main menu manager
        // as SettingsMenu.
        scene.settingsMenu = menu.SettingsMenu = Make("SettingsMenu", null, false);
        scene.howToPlay = Make("HowToPlay", null, false);
        scene.graphics = Make("Graphics", null, false);
        scene.audio = Make("Audio", null, false);

        var hub = scene.settingsMenu.AddComponent<MainMenuSettingsManager>();
        // rows is reused for each page, and each array is read into fields before the next Rows
        // call replaces it.
        rows = Rows(scene.settingsMenu, "HowToPlayRow", "GraphicsRow", "AudioRow", "BackRow");
        hub.HowToPlay = rows[0];
        hub.Graphics = rows[1];
        hub.Audio = rows[2];
        hub.Back = rows[3];
        hub.Arrow1 = Make("Arrow1", scene.settingsMenu);
        hub.Arrow2 = Make("Arrow2", scene.settingsMenu);
        // The hub gets the same SettingsBG and mainGroup objects as the main menu manager, so both
        // point at one background and one menu group.
        hub.SettingsBG = scene.settingsBG;
        hub.HowToPlayUI = scene.howToPlay;
        hub.GraphicsUI = scene.graphics;
        hub.AudioUI = scene.audio;
        hub.MainMenuUI = scene.mainGroup;
        Sounds(hub, sound);

        // How to Play has no rows; it gets only arrows, its sounds and a link back to the settings
        // hub.
        var howTo = scene.howToPlay.AddComponent<HowToPlayManager>();
        howTo.SettingsUI = scene.settingsMenu;
        howTo.Arrow1 = Make("Arrow1", scene.howToPlay);
        howTo.Arrow2 = Make("Arrow2", scene.howToPlay);
        Sounds(howTo, sound);

        var graphics = scene.graphics.AddComponent<GraphicsSettingsManager>();
        rows = Rows(scene.graphics, "FullScreenRow", "GammaRow", "BackRow");
        graphics.FullScreen = rows[0];
        graphics.Gamma = rows[1];
        graphics.Back = rows[2];
        // These fields take Text components, each on its own child of the graphics page, rather
        // than the child objects.
        graphics.ModeText = Make("ModeText", scene.graphics).AddComponent<Text>();
        graphics.GammaText = Make("GammaText", scene.graphics).AddComponent<Text>();
        graphics.Arrow1 = Make("Arrow1", scene.graphics);
        graphics.Arrow2 = Make("Arrow2", scene.graphics);
        graphics.SettingsUI = scene.settingsMenu;
        Sounds(graphics, sound);

        var audio = scene.audio.AddComponent<AudioSettingsManager>();
        rows = Rows(scene.audio, "MasterRow", "MusicRow", "SFXRow", "BackRow");
        audio.Master = rows[0];
        audio.Music = rows[1];
        audio.SFX = rows[2];
        audio.Back = rows[3];
        audio.MasterNum = Make("MasterNum", scene.audio).AddComponent<Text>();
        audio.MusicNum = Make("MusicNum", scene.audio).AddComponent<Text>();
        audio.SFXNum = Make("SFXNum", scene.audio).AddComponent<Text>();
        audio.Arrow1 = Make("Arrow1", scene.audio);
        audio.Arrow2 = Make("Arrow2", scene.audio);
        audio.SettingsUI = scene.settingsMenu;
        Sounds(audio, sound);

        // Handed to the main menu manager as QuitConfirm. It also gets the same MMUIGrp and
        // SettingsBG as that manager.
        scene.quitConfirm = menu.QuitConfirm = Make("QuitConfirm", null, false);
        var quit = scene.quitConfirm.AddComponent<QuitConfirmManager>();
        rows = Rows(scene.quitConfirm, "Yes", "No");
        quit.Yes = rows[0];
        quit.No = rows[1];
        quit.Arrow1 = Make("Arrow1", scene.quitConfirm);
        quit.Arrow2 = Make("Arrow2", scene.quitConfirm);
        quit.MMUIGrp = scene.mainGroup;
        quit.SettingsBG = scene.settingsBG;
        Sounds(quit, sound);
        return scene;
    }

    /// <summary>The pages that are on now, by name.</summary>
    public string ActivePages()
    {
        var on = new System.Collections.Generic.List<string>();
        // Reads activeSelf. All eight pages are made with no parent, so this matches
        // activeInHierarchy. Right after Build, only mainGroup is on, so the result is "MainMenu";
        // with none on, it is an empty string.
        foreach (GameObject page in new[] { mainGroup, settingsBG, settingsMenu, howToPlay, graphics, audio, quitConfirm, intro })
            if (page.activeSelf) on.Add(page.name);
        return string.Join(", ", on);
    }

    /// <summary>
    /// With no parent the object is a root. active defaults to true, so children such as rows and
    /// arrows are on themselves even under a page that starts off.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject();
        made.name = name;
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    /// <summary>Rows one under another, the first at the top.</summary>
    static GameObject[] Rows(GameObject parent, params string[] names)
    {
        var rows = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            rows[i] = Make(names[i], parent);
            // The y position is minus the index. For four names the rows sit at 0, -1, -2 and -3,
            // one unit apart.
            rows[i].transform.localPosition = new Vector3(0, -i, 0);
        }
        return rows;
    }

    /// <summary>Every page has the same four sound fields, under no common type.</summary>
    static void Sounds(dynamic page, AudioSource sound)
    {
        page.audioSource = sound;
        page.SelectionAudio = Select;
        page.ConfirmAudio = Confirm;
        page.CancelAudio = Cancel;
    }
}
