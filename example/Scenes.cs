// Makes the scenes the scripts load by name, "menu" and "batlescene", as the minimal object trees
// they look up or are given (no layout, no art), and the effect prefab that actions name. This is
// the part the Unity editor's scene files played; the engine itself is the stand-in in stubs/.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Register stores a builder for each scene name and the Effect prefab, and Engine runs a builder
/// to fill an emptied scene. Each builder makes objects with Make, fills serialized fields by
/// reflection with Set, and builds prefabs inside Engine.Prefab so they are kept out of the scene
/// as templates. Every field set here is in place before any Start runs, because Start is only
/// called from Engine.Frame, after the builder has returned.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Assets.Register("Effect", Engine.Prefab(() =>
            Make("Effect", null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken), typeof(CFX_AutoRotate))));
        Engine.AddScene("menu", Menu);
        Engine.AddScene("batlescene", Battle);
    }

    /// <summary>
    /// Components are added in the order given. In a scene this is also the order of their Start
    /// calls, since Engine keeps behaviours in a list in the order they were added.
    /// </summary>
    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    // What the scene file sets in a component's serialized field.
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance |
                                         System.Reflection.BindingFlags.NonPublic |
                                         System.Reflection.BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// Each scene gets its own LoadActionData holding the six data assets. Set looks each field up
    /// by name exactly as spelled, so a name the component lacks makes GetField return null and
    /// SetValue throw.
    /// </summary>
    private static void LoadData()
    {
        var loader = Make("LoadActionData", null).AddComponent<LoadActionData>();
        Set(loader, "submigiclist", Assets.Load<SubMagicList>("SubMagicList"));
        Set(loader, "migiclist", Assets.Load<MagicList>("MagicList"));
        Set(loader, "attacklist", Assets.Load<AttackList>("AttackList"));
        Set(loader, "statelist", Assets.Load<StateList>("StateList"));
        Set(loader, "monsterdata", Assets.Load<MonsterData>("MonsterData"));
        Set(loader, "playerdata", Assets.Load<PlayerData>("PlayerData"));
    }

    private static void Menu()
    {
        Make("EventSystem", null, typeof(EventSystem));
        Make("player", null, typeof(RectTransform));
        foreach (var name in new[] { "name", "type", "explanation" }) Make(name, null, typeof(TextMeshProUGUI));
        LoadData();
        // The Character prefab is a button with a Selected image child, built as a template with
        // no parent.
        var character = Engine.Prefab(() =>
        {
            var button = Make("Character", null, typeof(RectTransform), typeof(Button), typeof(Image),
                typeof(UISelectCharacter));
            Make("Selected", button.transform, typeof(Image));
            return button;
        });
        var menu = Make("SelectMenu", null).AddComponent<SelectMenu>();
        Set(menu, "CharacterPrefab", character);
        menu.team = Assets.Load<TeamData>("TeamData");
    }

    private static void Battle()
    {
        Make("EventSystem", null, typeof(EventSystem));
        Make("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 1, 0);
        var bgm = Make("BGM", null, typeof(AudioSource)).AddComponent<BGM>();
        Set(bgm, "BGMs", new List<AudioClip> { Assets.Load<AudioClip>("bgm_refars"), Assets.Load<AudioClip>("bgm_wicca") });
        var d3 = Make("3D", null);
        var actors = d3.AddComponent<Actors3D>();
        Set(actors, "MonsterPlane", Engine.Prefab(() => Make("MonsterPlane", null, typeof(Renderer))));
        Set(actors, "MonsterMaterial", Assets.Load<Material>("MonsterMaterial"));
        d3.AddComponent<showEffect>();
        var manager = Make("BattleManager", null).AddComponent<BattleManager>();
        Set(manager, "teamData", Assets.Load<TeamData>("TeamData"));
        LoadData();

        var ui = Make("UI", null, typeof(RectTransform));
        var log = Make("Log", ui.transform).AddComponent<UILog>();
        Set(log, "logtextfield", Engine.Prefab(() => Make("LogText", null, typeof(TextMeshProUGUI))));
        var timeline = Make("Timeline", ui.transform, typeof(RectTransform)).AddComponent<UITimeline>();
        Set(timeline, "UITaskPrefab", Engine.Prefab(TaskPrefab).GetComponent<UITask>());

        // SelectAction, Category and each slot carry a Canvas, so disabling one hides its subtree.
        // Program.Screen treats a disabled Canvas on any ancestor as hidden.
        var select = Make("SelectAction", ui.transform, typeof(Canvas));
        var category = Make("Category", select.transform, typeof(Canvas));
        var categories = new List<Button>();
        // Each category button gets a Label text and a Selected image. Its index in categories
        // matches the listeners wired below: 0 selectAtack, 1 selectMagic, 2 selectItem.
        foreach (var name in new[] { "攻撃", "魔法", "アイテム" })
        {
            var button = Make(name, category.transform, typeof(Button), typeof(UISelectButton));
            Make("Label", button.transform, typeof(TextMeshProUGUI)).GetComponent<TMP_Text>().text = name;
            Make("Selected", button.transform, typeof(Image));
            categories.Add(button.GetComponent<Button>());
        }
        // One slot per action type, each with six buttons, Button0 to Button5, each holding a Text
        // child. UIActionSlot is added only after its buttons exist.
        foreach (var name in new[] { "Attack", "Magic", "Item" })
        {
            var slot = Make(name, select.transform, typeof(Canvas));
            for (var i = 0; i < 6; i++)
                Make("Text", Make("Button" + i, slot.transform, typeof(Button), typeof(UIActionButton)).transform,
                    typeof(TextMeshProUGUI));
            slot.AddComponent<UIActionSlot>();
        }
        Make("EscBack", select.transform);
        Make("Text", Make("SkillHelpUI", select.transform).transform, typeof(TextMeshProUGUI));
        var selectAction = select.AddComponent<UISelectAction>();
        categories[0].onClick.AddListener(selectAction.selectAtack);
        categories[1].onClick.AddListener(selectAction.selectMagic);
        categories[2].onClick.AddListener(selectAction.selectItem);

        Make("Target", ui.transform, typeof(RectTransform), typeof(UISelectTarget));
        Make("Damage", ui.transform, typeof(TextMeshProUGUI), typeof(UIDamage));
        Make("Heal", ui.transform, typeof(TextMeshProUGUI), typeof(UIHeal));
        var info = Make("infoUI", ui.transform);
        var hp = Make("HPUI", info.transform);
        var bar = Make("HPbar", hp.transform, typeof(Image));
        // HP panel nesting is HPUI/HPbar/CurrentHP/currentHPText, with MaxHP under currentHPText
        // and Playernamespace directly under HPUI. InfoUI is added after all of them.
        var current = Make("currentHPText", Make("CurrentHP", bar.transform).transform, typeof(TextMeshProUGUI));
        Make("MaxHP", current.transform, typeof(TextMeshProUGUI));
        Make("Playernamespace", hp.transform, typeof(TextMeshProUGUI));
        hp.AddComponent<InfoUI>();
        Make("Text", Make("PlayerCostUI", info.transform).transform, typeof(TextMeshProUGUI));
        // Added last, as its Start hides SkillHelpUI, which the action buttons' Start look up first.
        ui.AddComponent<UI>().enemyHpUIPrefab = Engine.Prefab(() =>
        {
            var enemyHp = Make("EnemyHP", null, typeof(RectTransform));
            Make("mask", enemyHp.transform, typeof(RectTransform));
            return enemyHp;
        });
    }

    /// <summary>
    /// Builds the timeline entry template: a name text, a user icon, a TargetIcons group of five
    /// icons (TargetIcon0 to TargetIcon4) plus a single TargetIcon, an empty Frame and a Secret
    /// image. UITask is attached after all its children exist.
    /// </summary>
    private static GameObject TaskPrefab()
    {
        var task = Make("UITask", null, typeof(Canvas), typeof(RectTransform));
        Make("Name", task.transform, typeof(TextMeshProUGUI));
        Make("UserIcon", task.transform, typeof(Image));
        var targets = Make("TargetIcons", task.transform, typeof(Canvas));
        for (var i = 0; i < 5; i++) Make("TargetIcon" + i, targets.transform, typeof(Image));
        Make("TargetIcon", task.transform, typeof(Image));
        Make("Frame", task.transform);
        Make("Secret", task.transform, typeof(Image));
        task.AddComponent<UITask>();
        return task;
    }
}
