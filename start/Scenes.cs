// The game's scenes and prefabs, built in code the way the engine's scene files hold them. Every
// object field that a scene leaves unset gets a blank placeholder named after the field: the art and
// UI that the scene files would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// MakePrefabs fills this with every root object it made, keyed by object name; TwoPlayers and
    /// the spawn command look prefabs up here.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new();

    // The sizes of the arrays that the scripts index.
    static readonly Dictionary<string, int> array_sizes = new()
    {
        ["bows"] = 3, ["skill_sprites"] = 6, ["icons_of_all_weapons"] = 5, ["weapons_slots_icons"] = 3,
        ["delete_buttons"] = 3, ["backgrounds"] = 3, ["heart_One_Player"] = 5, ["heart_Two_Player"] = 5,
    };
    // Placeholders that a scene holds switched off, and buttons that start shrunk to nothing.
    static readonly string[] hidden = { "Wait_plashka", "Panel_Blocker", "loading_screen", "GameOverCanvas", "pause_panel",
        "Shading", "InfoPanel", "SettingsPanel", "ExitPanel", "StatisticPanel", "ShopPanel", "Panel_More_inv" };
    static readonly string[] shrunk = { "rewarted_button", "Rewarted_button_20_coins" };

    public static void Start()
    {
        // The builder is set before the first load, so MainMenu is built through Build, and the
        // prefabs exist before any scene that needs them.
        Engine.scene_builder = Build;
        MakePrefabs();
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Engine.scene_builder runs this with each loaded scene's name; a name not in the switch gets
    /// only the kept objects and the fill.
    /// </summary>
    static void Build(string scene)
    {
        // The objects kept across scenes come with the first scene and keep themselves.
        if (!SELNONO_ScenesLoader.Instance)
        {
            // These are made only while no scene loader exists, which holds on the first load; the
            // loader, MultiplayerController and BackgroundMusic then keep themselves across loads.
            Make("ScenesLoader", null, 0, 0, typeof(SELNONO_ScenesLoader));
            var invitation = Make("Canvas_Invitation", null, 0, 0, typeof(Canvas_Invitation_Controller), typeof(AudioSource)).GetComponent<Canvas_Invitation_Controller>();
            invitation.start_pos = new Vector2(0, 1000);
            Make("MultiplayerController", null, 0, 0, typeof(MultiplayerController));
            Make("BackgroundMusic", null, 0, 0, typeof(BackgroundMusic));
            // Fill has to run before the next line, because panel_1 and panel_2 get their objects
            // only from it.
            Fill();
            invitation.panel_1.localPosition = invitation.panel_2.localPosition = invitation.start_pos;
        }
        switch (scene)
        {
            case "MainMenu": Make("MainMenu", null, 0, 0, typeof(MainMenu), typeof(MainMenuStatistics), typeof(ExitScript2)); break;
            case "level0": Level0(); break;
            case "level1": Level1(); break;
            case "Main": Make("ExitScript", null, 0, 0, typeof(ExitScript)); break;
            case "TwoPlayers": TwoPlayers(); break;
        }
        // Fills the new scene's unset fields, while fields already set, including those of kept
        // objects, are left as they are.
        Fill();
    }

    static void Level0()
    {
        var player = Make("Player", null, 0, 0, typeof(EquipOnPlayer1));
        // The head is a child 1.5 above the player and is set directly, so Fill leaves it alone.
        player.GetComponent<EquipOnPlayer1>().player_head = Make("head", player.transform, 0, 1.5f).transform;
        Make("ExitScript", null, 0, 0, typeof(ExitScript));
    }

    static void Level1()
    {
        Make("Main Camera", null, 0, 0, typeof(Camera));
        var player = Character("Player", "Player", "p_arms", -10);
        Character("Enemy1", "Enemy", "e_arms", 0);
        Character("Enemy2", "Enemy", "e_arms", 8);
        Make("GameController", null, 0, 0, typeof(SingleGameController_1)).GetComponent<SingleGameController_1>().player = player;
        Make("Wall", null, 0, 10, typeof(Collider2D)).tag = "Wall";

        // All three controllers drive this same platform: positionX 5 and positionY -8 with time
        // 2, and right rotation with time 4, each with a linear ease.
        var platform = Make("Platform", null, 0, -10, typeof(Platform_Moving_X_Controller_K), typeof(Platform_Moving_Y_Controller_K), typeof(Platform_Rotate_Controller_K));
        var move_x = platform.GetComponent<Platform_Moving_X_Controller_K>();
        (move_x.Platform, move_x.time, move_x.positionX, move_x.easyMethodTween) = (platform, 2, 5, Ease.Linear);
        var move_y = platform.GetComponent<Platform_Moving_Y_Controller_K>();
        (move_y.Platform, move_y.time, move_y.positionY, move_y.easyMethodTween) = (platform, 2, -8, Ease.Linear);
        var rotate = platform.GetComponent<Platform_Rotate_Controller_K>();
        (rotate.Platform, rotate.time, rotate.isRotate, rotate.RightRotate, rotate.easyMethodTween) = (platform, 4, true, true, Ease.Linear);

        Make("Score", null, 0, 0, typeof(ScoreController));
        Make("PauseGame", null, 0, 0, typeof(PauseGame));
        Make("GameInventoryPanel", null, 0, 0, typeof(GameInventoryPanel));
        Make("Background", null, 0, 0, typeof(Background));

        var skills = Make("PlayerSkills", null, 0, 0, typeof(PlayerSkills)).GetComponent<PlayerSkills>();
        (skills.energy_shield_reload_time, skills.bow_shield_reload_time) = (5, 5);
        // The shields and the flying shield are children of the player, so they move with it.
        skills.energy_shield = Shield<EnergyShield>(skills, player);
        skills.bow_shield = Shield<BowShield>(skills, player);
        var flying = Make("flying_shield", player.transform, 0, 0, typeof(Flying_Shield_K));
        flying.SetActive(false);
        skills.flying_shield = flying.GetComponent<Flying_Shield_K>();
        var f = skills.flying_shield;
        (f.rotation_speed, f.accelerate_rate, f.accelerate_duraction, f.reload_time) = (90, 3, 1, 2);
    }

    // A character with a body and arms that an explosion can hit.
    static GameObject Character(string name, string tag, string arms_tag, float x)
    {
        // The body has no parent, so for an enemy it is the transform.root that E_criticalPoint_K
        // switches off and destroys when either the body or its arms are hit.
        var body = Make(name, null, x, -5, typeof(E_criticalPoint_K), typeof(Collider2D));
        body.tag = tag;
        // The arms sit at (1, 1) from the body and carry the arms tag: p_arms for the player,
        // e_arms for enemies.
        Make(arms_tag, body.transform, 1, 1, typeof(E_criticalPoint_K), typeof(Collider2D)).tag = arms_tag;
        return body;
    }

    static T Shield<T>(PlayerSkills skills, GameObject player) where T : ProtectiveShield
    {
        // The object is named after its shield type and starts switched off, with collider and
        // sprite disabled, the same lowered state SetRaised(false) leaves.
        var go = Make(typeof(T).Name, player.transform, 0, 0, typeof(T), typeof(Collider2D), typeof(SpriteRenderer));
        go.SetActive(false);
        go.GetComponent<Collider2D>().enabled = go.GetComponent<SpriteRenderer>().enabled = false;
        var shield = go.GetComponent<T>();
        (shield.life_time, shield.player_skills) = (3, skills);
        return shield;
    }

    static void TwoPlayers()
    {
        Make("Main Camera", null, 0, 0, typeof(Camera));
        var spawn = Make("Spawn", null, 0, 0, typeof(Multi_Spawn_Controller)).GetComponent<Multi_Spawn_Controller>();
        (spawn.Player_One, spawn.Player_Two, spawn.blocks) = (prefabs["PlayerOne"], prefabs["PlayerTwo"], new[] { prefabs["Block0"], prefabs["Block1"] });
        var score = Make("MultiScore", null, 0, 0, typeof(Multi_Score_Conroller)).GetComponent<Multi_Score_Conroller>();
        Make("Touch", null, 0, 0, typeof(Multi_Touch_System_K));
        var bonus = Make("BonusHeart", null, 0, 0, typeof(Bonus_Heart_MultiPlayer));
        var heart = Make("heart", bonus.transform, 0, 8, typeof(Collider2D));
        (heart.tag, heart.GetComponent<Collider2D>().radius) = ("bonusHP", 1.5f);
        heart.SetActive(false);
        bonus.GetComponent<Bonus_Heart_MultiPlayer>().heart = heart;
        Make("Score", null, 0, 0, typeof(ScoreController));
        Make("PauseGame", null, 0, 0, typeof(PauseGame));
        // Fill runs here as well as in Build, since the hearts in these arrays exist only after
        // it; array_sizes gives each unset array 5 elements, so index 4 is the last heart.
        Fill();
        // The last heart of each side has the animation of the final point.
        score.heart_One_Player[4].AddComponent<Animator>().enabled = false;
        score.heart_Two_Player[4].AddComponent<Animator>().enabled = false;
    }

    static void MakePrefabs()
    {
        foreach (var side in new[] { typeof(AimingVikingsPlayerOne), typeof(AimingVikingsPlayerTwo) })
        {
            // Both players are tagged Player and carry a collider of radius 1.5, which the spear's
            // overlap test in AimingVikings finds.
            var player = Make(side == typeof(AimingVikingsPlayerOne) ? "PlayerOne" : "PlayerTwo", null, 0, 0, side, typeof(Collider2D));
            (player.tag, player.GetComponent<Collider2D>().radius) = ("Player", 1.5f);
            var viking = player.GetComponent<AimingVikings>();
            (viking.spear, viking.winner) = (Make("spear", player.transform, 0, 0), Make("winner", player.transform, 0, 3));
            viking.spear.SetActive(false);
            viking.winner.SetActive(false);
        }
        // Block0 gets positionX 4 and Block1 positionY -15, both with time 2 and a linear ease.
        var block0 = Make("Block0", null, 0, 0, typeof(Platform_Moving_X_Controller_K), typeof(Collider2D));
        var move_x = block0.GetComponent<Platform_Moving_X_Controller_K>();
        (move_x.Platform, move_x.time, move_x.positionX, move_x.easyMethodTween) = (block0, 2, 4, Ease.Linear);
        var block1 = Make("Block1", null, 0, 0, typeof(Platform_Moving_Y_Controller_K), typeof(Collider2D));
        var move_y = block1.GetComponent<Platform_Moving_Y_Controller_K>();
        (move_y.Platform, move_y.time, move_y.positionY, move_y.easyMethodTween) = (block1, 2, -15, Ease.Linear);

        // The particle object has no parent, so it becomes a prefab of its own as well as the
        // explosion's field value.
        Make("Explosion", null, 0, 0, typeof(Explosion_K)).GetComponent<Explosion_K>().explosion_particle = Make("ExplosionParticle", null, 0, 0);

        var axe = Make("Axe", null, 0, 0, typeof(AxeController), typeof(Collider2D));
        axe.GetComponent<AxeController>().velocity = new Vector2(15, 0);
        // The blade is a child 0.5 ahead of the axe's centre and holds both the axe's controller
        // and itself.
        var blade = Make("blade", axe.transform, 0.5f, 0, typeof(HabdleRicoshet), typeof(Collider2D));
        (blade.GetComponent<HabdleRicoshet>().controllerD, blade.GetComponent<HabdleRicoshet>().blade) = (axe.GetComponent<AxeController>(), blade);

        // Each helmet is placed at its spot on the head.
        for (int i = 0; i < 3; i++)
        {
            // Helmet i sits at y = 0.8 + 0.1 i, giving 0.8, 0.9 and 1.0, and is also stored in
            // Resources.assets under its path.
            Resources.assets["Prefabs/Helmets/Helmet_" + i] = Make("Helmet_" + i, null, 0, 0.8f + 0.1f * i, typeof(HelmetController));
        }
        // Fill runs before the prefabs are made, so the blank children it adds become part of
        // them.
        Fill();
        // Only root objects become prefabs, and children such as spear, winner and blade go along
        // with their parent.
        foreach (var prefab in Engine.objects.Where(o => o.transform.parent == null).ToList())
        {
            prefabs[prefab.name] = prefab;
            Engine.MakePrefab(prefab);
        }
    }

    public static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
    {
        // Every object gets a RectTransform, which is also a Transform, so both UI and world code
        // can use it.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        foreach (var type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    static void Fill()
    {
        // Blank adds objects during the loop, and indexing up to the live Count also visits those
        // new objects and fills their fields. Each script's class chain is walked up to
        // MonoBehaviour, so a base-class field such as AimingVikings.spear is reached. Only public
        // or SerializeField fields of an Object type, or an array of one, are filled.
        for (int i = 0; i < Engine.objects.Count; i++)
            foreach (var script in Engine.objects[i].GetComponents<MonoBehaviour>())
                for (var t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && typeof(Object).IsAssignableFrom(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType))
                            f.SetValue(script, Blank(script, f.Name, f.FieldType, f.GetValue(script)));
    }

    static object Blank(Component owner, string name, Type type, object value)
    {
        if (type.IsArray)
        {
            // An unset array gets the size array_sizes gives its field name, or stays empty when
            // the name is absent; each element is filled under the field name plus its index, as
            // backgrounds0.
            var array = (Array)value ?? Array.CreateInstance(type.GetElementType(), array_sizes.GetValueOrDefault(name));
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(Blank(owner, name + i, type.GetElementType(), array.GetValue(i)), i);
            }
            return array;
        }
        // A set value is kept, so a second Fill leaves earlier results alone.
        if (value != null) return value;
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
        // Anything else becomes a child of the script's object named after the field, such as
        // loading_screen, which the hidden list switches off.
        var go = Make(name, owner.transform, 0, 0);
        go.SetActive(!hidden.Contains(name));
        if (shrunk.Contains(name)) go.transform.localScale = Vector3.zero;
        if (type == typeof(GameObject)) return go;
        // A Transform-type field gets the new object's transform, and any other component type is
        // added to the object.
        return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
    }
}
