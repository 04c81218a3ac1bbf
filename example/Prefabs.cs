// Plays the part of Unity's scenes and prefabs for the example and the tests: builds the objects
// that the game's scripts look up, with their fields set as the editor would set them. Art,
// sounds and fonts are blank placeholders.
using System;
using System.Reflection;
using DialogueSystem;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the object trees that the game's scripts expect, with their references and tuning numbers
/// filled in, and registers scenes whose builders make those trees. Child makes a named child with
/// its components, and Set writes a field by name, reaching non-public fields too; the prefab
/// methods are built from these two and from Host.Prefab. Each prefab method makes new objects on
/// every call, so every PlayerPrefab call builds its own sword, effect and objective prefabs. Each
/// scene builder likewise makes a fresh camera, canvas, player and menus whenever that scene is
/// loaded.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Only the name is set, so two calls with the same name give two distinct clips.
    /// </summary>
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Sets a field as the editor does, [SerializeField] private ones included.
    /// </summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        // A RectTransform goes into the constructor so that the object is created with it rather
        // than with a plain Transform; Array.FindAll keeps only that type and yields an empty
        // array when none is asked for.
        var child = new GameObject(name, Array.FindAll(components, t => t == typeof(RectTransform)));
        // Passing false keeps the child's local position, rotation and scale as they are instead
        // of preserving its world placement, so a fresh child sits at its parent's origin.
        child.transform.SetParent(parent.transform, false);
        // The remaining components are added after parenting, in the order given, skipping the
        // RectTransform that already exists.
        foreach (var type in components)
            if (type != typeof(RectTransform))
                child.AddComponent(type);
        return child;
    }

    /// <summary>
    /// The AudioSource comes before SoundManager so it already exists when the manager is added.
    /// </summary>
    public static GameObject SoundManagerPrefab(string name) => Host.Prefab(name, typeof(AudioSource), typeof(SoundManager));

    public static GameObject EffectPrefab(string name) => Host.Prefab(name, typeof(SelfDestruct));

    public static GameObject SwordPrefab()
    {
        var sword = Host.Prefab("sword", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SwordBullet));
        var bullet = sword.GetComponent<SwordBullet>();
        // The impact effect is a separate prefab built anew for each sword.
        bullet.ImpactEffet = EffectPrefab("SwordImpact");
        bullet.FireSFX = Clip("SwordThrow");
        bullet.ImpactSFX = Clip("WallHit");
        return sword;
    }

    /// <summary>
    /// The Player: QuestHolder and LooseGame on the root, the Protagonist with the Aim and its
    /// FirePoint, and the UI with the health and experience bars.
    /// </summary>
    public static GameObject PlayerPrefab()
    {
        var player = Host.Prefab("Player", typeof(QuestHolder), typeof(LooseGame));
        var protagonist = Child(player, "Protagonist", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator),
            typeof(Walking), typeof(SwordAttack), typeof(Manage_Health), typeof(Manage_Experience), typeof(Purse),
            typeof(Rotate_Direction), typeof(SetDirection), typeof(AnimatorOverrider));
        // A local z of -1 puts the Protagonist one unit in front of the Player root along z.
        protagonist.transform.localPosition = new Vector3(0, 0, -1);
        var aim = Child(protagonist, "Aim", typeof(TakeAim));
        var firePoint = Child(aim, "FirePoint");
        // The FirePoint sits one unit along the Aim's local y, so turning the Aim swings the point
        // where swords spawn.
        firePoint.transform.localPosition = new Vector3(0, 1, 0);
        var ui = Child(player, "UI", typeof(RectTransform));
        var healthbar = Child(ui, "Healthbar", typeof(RectTransform), typeof(Slider), typeof(Healthbar)).GetComponent<Healthbar>();
        // Each bar's slider field points at the Slider on the same object, not at a separate
        // child.
        healthbar.slider = healthbar.GetComponent<Slider>();
        var expbar = Child(ui, "Experiencebar", typeof(RectTransform), typeof(Slider), typeof(Experiencebar)).GetComponent<Experiencebar>();
        expbar.slider = expbar.GetComponent<Slider>();

        var quest = player.GetComponent<QuestHolder>();
        quest.UI = ui;
        // The objective prefab is not parented under the Player; QuestHolder gets it only as a
        // template.
        quest.newObjectivePrefab = Host.Prefab("NewObjective", typeof(RectTransform), typeof(TextMeshProUGUI));
        player.GetComponent<LooseGame>().protagonist = protagonist;

        var anim = protagonist.GetComponent<Animator>();
        // The controller's lengths stay empty, so the stub Animator reports every state as 1
        // second long.
        var controller = new RuntimeAnimatorController { name = "Protagonist" };
        // When Animator.Play("death") runs, the stub looks this key up and calls the behaviour's
        // OnStateEnter.
        controller.behaviours["death"] = new DestroyEffectOnExit();
        anim.runtimeAnimatorController = controller;
        // Each of the four overrides points back at the one controller. The Animator follows that
        // chain down to it, so the death behaviour still fires whichever facing is active.
        var facings = new AnimatorOverrideController[4];
        for (int i = 0; i < 4; i++)
            facings[i] = new AnimatorOverrideController { name = "Facing" + i, runtimeAnimatorController = controller };
        // SetDirection's fields are written by name through Set, which also reaches non-public
        // fields; a wrong name leaves GetField returning null, and SetValue then throws.
        Set(protagonist.GetComponent<SetDirection>(), "overrideControllers", facings);
        Set(protagonist.GetComponent<SetDirection>(), "overrider", protagonist.GetComponent<AnimatorOverrider>());

        var walking = protagonist.GetComponent<Walking>();
        walking.Speed = 5;
        walking.rb = protagonist.GetComponent<Rigidbody2D>();
        var attack = protagonist.GetComponent<SwordAttack>();
        attack.damage = 10;
        attack.AttackCooldown = 0.5f;
        attack.FirePoint = firePoint.transform;
        // The sword prefab is built here, so every Player carries its own sword template.
        attack.SwordPrefab = SwordPrefab();
        attack.SummonEffectPrefab = EffectPrefab("SwordSummon");
        attack.Speed = 10;
        var health = protagonist.GetComponent<Manage_Health>();
        health.MaxHealth = 100;
        health.anim = anim;
        health.healthbar = healthbar;
        health.damageInvulnerabilityCooldown = 1;
        var experience = protagonist.GetComponent<Manage_Experience>();
        experience.exp_needed = 100;
        experience.exp_bar = expbar;
        experience.levelUpEffectPrefab = Host.Prefab("LevelUpEffect", typeof(MoveEffect), typeof(SelfDestruct));
        experience.Protagonist = protagonist;
        return player;
    }

    /// <summary>
    /// The pause menu's stat and quest texts, as its fields are named.
    /// </summary>
    public static readonly string[] PauseStats = new[] { "Level", "Experience", "Life", "Damage", "Money", "QuestTitle", "QuestObjective" };

    /// <summary>
    /// The pause menu: its panels hidden, the stat and quest texts on the default panel, the
    /// sound settings on the settings panel.
    /// </summary>
    public static GameObject PauseMenuPrefab()
    {
        var root = Host.Prefab("PauseMenu", typeof(RectTransform), typeof(PauseMenu));
        var menu = root.GetComponent<PauseMenu>();
        menu.SelectSFX = Clip("Select");
        menu.pauseMenu = Child(root, "Menu", typeof(RectTransform));
        menu.defaultVersion = Child(menu.pauseMenu, "Default", typeof(RectTransform));
        menu.settings = Child(menu.pauseMenu, "Settings", typeof(RectTransform), typeof(OptionsMenu));
        menu.controls = Child(menu.pauseMenu, "Controls", typeof(RectTransform));
        // The root Menu panel is hidden too, so nothing of the pause menu shows until it is
        // switched on.
        foreach (var panel in new[] { menu.pauseMenu, menu.defaultVersion, menu.settings, menu.controls })
            panel.SetActive(false);
        // Each name in PauseStats becomes both a child under Default and the PauseMenu field that
        // is given that child's GameObject; a name with no matching field throws.
        foreach (var stat in PauseStats)
            Set(menu, stat, Child(menu.defaultVersion, stat, typeof(RectTransform), typeof(TextMeshProUGUI)));
        // The mixer starts with no values, so GetFloat returns false until something calls
        // SetFloat.
        menu.settings.GetComponent<OptionsMenu>().audioMixerMaster = new AudioMixer { name = "Master" };
        return root;
    }

    /// <summary>
    /// A dialogue: DialogueHolder with one inactive child a line, named DialogueLine1, 2, ...
    /// from first on.
    /// </summary>
    public static GameObject DialoguePrefab(string name, bool questObjective, int first, params string[] lines)
    {
        var dialogue = Host.Prefab(name, typeof(RectTransform), typeof(DialogueHolder));
        dialogue.GetComponent<DialogueHolder>().questObjective = questObjective;
        for (int i = 0; i < lines.Length; i++)
        {
            // Numbering starts at first, so first = 1 with two lines gives DialogueLine1 and
            // DialogueLine2, and first = 3 gives DialogueLine3 and DialogueLine4.
            var line = Child(dialogue, "DialogueLine" + (first + i), typeof(RectTransform), typeof(Text), typeof(DialogueLine));
            var script = line.GetComponent<DialogueLine>();
            Set(script, "input", lines[i]);
            Set(script, "textColor", new Color(1, 1, 1));
            Set(script, "textFont", new Font { name = "Pixel" });
            Set(script, "delay", 0.05f);
            Set(script, "sound", Clip("Typing"));
            // Each line is deactivated only after its fields are set.
            line.SetActive(false);
        }
        return dialogue;
    }

    public static GameObject MainCamera()
    {
        var cam = new GameObject("Main Camera", typeof(Camera));
        // With the stub's ScreenToWorldPoint and no rotation, screen point (3, 4, 10) maps to
        // world (3, 4, 0), the plane the scene sits on.
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>
    /// The canvas that dialogues go under; it always holds one child of its own.
    /// </summary>
    public static GameObject DialogueCanvas()
    {
        var canvas = new GameObject("Dialogue UI Canvas", typeof(RectTransform));
        // The Panel child exists before any dialogue is added.
        Child(canvas, "Panel", typeof(RectTransform));
        return canvas;
    }

    /// <summary>
    /// A room scene: camera, dialogue canvas and the room's entry script given the Player prefab.
    /// </summary>
    public static Action RoomScene(Type script) => () =>
    {
        MainCamera();
        DialogueCanvas();
        // The object takes the script type's name and gets that script as a component.
        var room = new GameObject(script.Name, script);
        // GetComponent<MonoBehaviour> returns the room script, and Set looks up playerPrefab on
        // its runtime type, so any script passed in must declare that field.
        Set(room.GetComponent<MonoBehaviour>(), "playerPrefab", PlayerPrefab());
    };

    /// <summary>
    /// The scenes in build order: the main menu, the start room, the end scene.
    /// </summary>
    public static void RegisterScenes()
    {
        // Scenes are added in this order, so index 0, which the tests load first, is MainMenu.
        Host.AddScene("MainMenu", () =>
        {
            var menu = new GameObject("MainMenu", typeof(RectTransform), typeof(MainMenu)).GetComponent<MainMenu>();
            menu.MusicManagerPrefab = SoundManagerPrefab("MusicManager");
            menu.SFXManagerPrefab = SoundManagerPrefab("SFXManager");
            menu.MenuTheme = Clip("MenuTheme");
            menu.SelectSFX = Clip("Select");
        });
        Host.AddScene("StartRoom", () =>
        {
            MainCamera();
            DialogueCanvas();
            var room = new GameObject("StartRoom", typeof(StartRoom)).GetComponent<StartRoom>();
            room.playerPrefab = PlayerPrefab();
            room.pauseMenuPrefab = PauseMenuPrefab();
            // The start dialogue is marked as a quest objective, and its two lines are numbered
            // from 1.
            room.startDialgouePrefab = DialoguePrefab("StartDialogue", true, 1,
                "Psst! You there, by the door.", "Find the key and we both get out of here.");
            room.dungeonMusic = Clip("DungeonMusic");
            room.MusicManagerPrefab = SoundManagerPrefab("MusicManager");
            room.SFXManagerPrefab = SoundManagerPrefab("SFXManager");
        });
        Host.AddScene("EndScene", () =>
        {
            var end = new GameObject("EndMenu", typeof(RectTransform), typeof(EndMenu));
            end.GetComponent<EndMenu>().MenuTheme = Clip("MenuTheme");
            end.GetComponent<EndMenu>().SelectSFX = Clip("Select");
            // The win and lose screens are plain children of the EndMenu object, found under these
            // names.
            Child(end, "WinScreen", typeof(RectTransform));
            Child(end, "LooseScreen", typeof(RectTransform));
        });
    }
}
