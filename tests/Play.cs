// Test helpers: the scenes of the start, driven frame by frame on the engine stand-in, no sleeping.
using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Play()
    {
        Debug.toConsole = false;
        Scenes.Register();
    }

    // The six list assets, loaded as the scenes' LoadActionData has the engine load them.
    public static void Data()
    {
        foreach (var name in new[] { "SubMagicList", "MagicList", "AttackList", "StateList", "MonsterData", "PlayerData" })
            Assets.Load(name);
    }

    public static TeamData Team => Assets.Load<TeamData>("TeamData");
    public static Player Player => (Player)Team.players.allMember[0];
    public static Team Enemies => Team.enemies;
    public static UI UI => GameObject.Find("UI").GetComponent<UI>();
    public static GameObject Selected => UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

    public static UISelectAction SelectAction => GameObject.Find("UI/SelectAction").GetComponent<UISelectAction>();

    // The action menu waits for the player's choice.
    public static bool Choosing =>
        GameObject.Find("UI/SelectAction") && !SelectAction.methodCompleted && SelectAction.GetComponent<Canvas>().enabled;

    // Takes an affordable attack: the first one, or the next interactable one below it.
    public static void TakeAttack()
    {
        Press(KeyCode.Return);
        if (!Selected.GetComponent<UnityEngine.UI.Button>().interactable) Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
    }

    // The battle scene on its own, up to the player's first choice.
    public static void Battle()
    {
        Scene("batlescene");
        Assert.True(Until(() => Logged("行動選択")));
        Frames(2);
    }

    public static void Scene(string name)
    {
        Engine.Reset();
        Data();
        Team.players = null;
        Engine.LoadScene(name);
    }

    public static void Frames(int count)
    {
        for (var i = 0; i < count; i++) Engine.Frame(0.05f);
    }

    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Frames(2);
        Input.SetKey(key, false);
        Frames(2);
    }

    public static bool Until(Func<bool> done, int frames = 20000)
    {
        for (var i = 0; i < frames && !done(); i++) Engine.Frame(0.05f);
        return done();
    }

    public static void Run(Func<UniTask> job)
    {
        var task = default(UniTask);
        Engine.Invoke(() => task = job());
        Assert.True(Until(() => task.GetAwaiter().IsCompleted));
        task.GetAwaiter().GetResult();
    }

    public static string Screen => string.Join("\n", Program.Screen());

    public static bool Logged(string text) => Debug.logged.Any(l => l.Contains(text));
}
