/*
 * Runs one battle as a loop of turns. Each turn, enemies queue tasks until their SP falls below
 * their cheapest skill, and the player does the same through the UI. Every task's beforeExec then
 * runs, and tasks resolve in timeline order; tasks from both sides at the same time clash instead
 * of executing. State hooks fire after each executed task and at the end of the turn. The loop
 * ends on defeat, on five ChuState entries on the player, or when no enemies are left; otherwise
 * SP refills for the next turn.
 */
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

internal class BattleManager : MonoBehaviour
{
    private Team players;
    private Team enemies;
    private UI ui;
    private BGM bgm;
    [SerializeField] private TeamData teamData;

    /// <summary>
    /// Cleared before the first await in Update, so the battle starts only once even though Update
    /// keeps running every frame.
    /// </summary>
    private bool init = true;

    private readonly string targetSceneName = "menu";

    public void Start()
    {
        ui = GameObject.Find("UI").GetComponent<UI>();
        bgm = GameObject.Find("BGM").GetComponent<BGM>();


        teamData.test(); //デバッグ用　こいつを経由してあげないとパラメータが読み込まれないようになった。
        players = teamData.players;
        enemies = teamData.enemies;
    }

    public async void Update()
    {
        if (init)
        {
            init = false;
            await startBattle();
        }
    }

    private async UniTask startBattle()
    {
        // Only the first active player member takes part, and every turn step treats it as the
        // sole player.
        var player = (Player)players.getActiveMember()[0];
        bgm.SetBGM(player);

        await ui.showActors(player, enemies);

        Debug.Log("戦闘開始");
        await ui.showLog("戦闘開始");

        var com = new COM();

        while (true)
        {
            // 行動タイムラインを生成する
            var timeline = new Timeline();

            await ui.showActors(player, enemies);

            ui.UITimeline.resetPosition();

            // COM-AIの行動をタイムラインにセットする
            foreach (Enemy enemy in enemies.getActiveMember())
            {
                // minSp is read once for each enemy before its queue loop starts; COM then picks
                // only among actions whose current cost fits the remaining SP.
                var minSp = enemy.skills.getMinSp();
                while (enemy.battleStatus.Sp >= minSp)
                {
                    enemy.skills.resetAdditionalCost();

                    var (action, target) = await com.selectAction(enemy, players, enemies);
                    // Every enemy task targets the player.
                    var task = new Task(action, enemy, player, enemies, players);
                    Debug.Log($"{enemy.name} HP:{enemy.battleStatus.Hp} SP:{enemy.battleStatus.Sp} {task.action.name}");

                    // Taskの時間をSpにセット
                    task.time = enemy.battleStatus.Sp;
                    timeline.addTask(task);

                    // The penalty left by the previous action is paid together with this one and
                    // then replaced. With SP 10, costs of 3 and 4, and a penalty of 2 on the first
                    // action, the tasks get times 10 and 7 and SP ends at 1. costPenalty carries
                    // across turns.
                    enemy.battleStatus.Sp -= task.action.cost + enemy.battleStatus.costPenalty;
                    enemy.battleStatus.costPenalty = task.action.costPenalty;
                }
            }

            // タイムラインを解放
            ui.UITimeline.locked = false;
            Debug.Log($"行動選択 {player.battleStatus.Sp}");

            // The player's cheapest cost is read once, after the enemies have queued, and the
            // player keeps choosing while SP covers it.
            var myminSp = player.skills.getMinSp();

            timeline.sort();
            ui.UITimeline.showTimeline(player, timeline, 1);

            ui.infoUI.SetSpUI(player.battleStatus.Sp);
            // プレイヤーの行動をタイムラインにセットする
            while (player.battleStatus.Sp >= myminSp)
            {
                timeline.sort();

                player.skills.resetAdditionalCost();

                var (action, target) = await ui.selectAction(player, enemies);

                var task = new Task(action, player, target, players, enemies);
                Debug.Log($"{player.name} {player.battleStatus.Sp}: {task.action.name}");

                // Taskの時間をSpにセット
                task.time = player.battleStatus.Sp;
                // Finds the first queued task with a smaller time and shows the new task at that
                // index, or after the last task; on an empty timeline no UI insertion happens.
                for (var i = 0; i < timeline.tasks.Count; i++)
                    if (timeline.tasks[i].time < task.time)
                    {
                        ui.UITimeline.insertTimeline(task, timeline, i);
                        break;
                    }
                    else if (i + 1 == timeline.tasks.Count)
                    {
                        ui.UITimeline.insertTimeline(task, timeline, i + 1);
                    }

                timeline.addTask(task);

                // This one action and player name pair pays a flat 3 instead of the action's cost.
                if (task.action.name == "ごめんねダンス" && player.name == "駒草ひつじ")
                    player.battleStatus.Sp -= 3 + player.battleStatus.costPenalty;
                else
                    player.battleStatus.Sp -= task.action.cost + player.battleStatus.costPenalty;
                player.battleStatus.costPenalty = task.action.costPenalty;
                ui.infoUI.SetSpUI(player.battleStatus.Sp);
            }


            Debug.Log("タイムラインを実行します。");
            // The log starts without being awaited, so the timeline appears while the message
            // plays; it is awaited before any hook runs.
            var timeShow = ui.showLog("時間が動き出す！");
            // タイムラインの実行
            timeline.sort();
            ui.showTimeline(timeline);

            await timeShow;

            // actionのbefore(主観タイム)を先に実行する
            foreach (var task in timeline.tasks.ToArray())
            {
                // Every beforeExec runs before any exec, over a copy, so a hook may change the
                // timeline's tasks.
                var args = new ActionArgs(task, timeline, ui);
                await task.action.beforeExec(args);
            }

            // The timeline is shown again because beforeExec hooks may have changed it.
            ui.showTimeline(timeline);

            // タイムラインをロック
            ui.UITimeline.locked = true;

            // Remembers the last clash time so the clash message appears once for tasks that share
            // a time. The loop below enumerates timeline.tasks directly, so exec and OnSousai must
            // not add or remove tasks.
            var sousaiTime = 0;

            foreach (var task in timeline.tasks)
            {
                await ui.showActors(player, enemies);

                ActionArgs args = new ActionArgs(task, timeline, ui);

                // Tasks whose user was defeated earlier in the turn are skipped entirely, and none
                // of their hooks run.
                if (task.user.isActive())
                {
                    // Each clashing task runs OnSousai instead of exec, and no endTask hooks fire
                    // for it.
                    if (isSousai(timeline, task.time))
                    {
                        if (sousaiTime != task.time)
                        {
                            Debug.Log($"Time: {task.time} 相殺が発生した！");
                            await ui.showLog($"Time: {task.time}\n 相殺が発生した！");
                        }

                        ui.UITimeline.sousai(task);
                        sousaiTime = task.time;
                        Debug.Log($"{task.action.name}");
                        await task.action.OnSousai(args);
                    }
                    else
                    {
                        ui.UITimeline.pick(task);
                        Debug.Log($"Time: {task.time} {task.user.name} の {task.action.name} が発動！");
                        await ui.showLog($"Time: {task.time}\n {task.user.name} の {task.action.name} が発動！");

                        // Uses Unity's object truth test, which is false when no effect is set.
                        if (task.action.effect)
                        {
                            Debug.Log(task.action.effect.name);
                            await ui.showEffect((task.target, task.action));
                        }

                        // A target that fell earlier gets a log line instead of the action.
                        if (task.target.isActive())
                        {
                            await task.action.exec(args);
                        }
                        else
                        {
                            Debug.Log("お前はもう死んでいる！");
                            await ui.showLog(task.target.name + "はもう死んでいる！");
                        }

                        UniTask func(State state, StateArgs stateArgs)
                        {
                            return state.endTask(stateArgs);
                        }

                        // The endTask hooks of every state run after each executed task.
                        await execState(player, enemies, timeline, func);
                        ui.UITimeline.unpick(task);
                    }
                }
            }

            UniTask func2(State state, StateArgs stateArgs)
            {
                return state.endTurn(stateArgs);
            }

            await execState(player, enemies, timeline, func2);
            await ui.showActors(player, enemies);

            // Defeat is checked before either win condition, so a turn that ends with both sides
            // down counts as a loss.
            if (!player.isActive())
            {
                Debug.Log("Lose");
                await ui.showLog("YOU LOSE");
                // LoadScene completes at the next frame, so UIfinishBattle still runs before the
                // scene changes.
                moveToScene();
                ui.UIfinishBattle();
                break;
            }

            var ChuNum = 0;
            foreach (var state in player.battleStatus.states)
                if (state.name == "ChuState")
                    ChuNum++;

            // Five or more states named ChuState on the player end the battle as a win.
            if (ChuNum >= 5)
            {
                Debug.Log("おどってないよるをしらない！WIN！");
                await ui.showLog("YOU WIN");
                moveToScene();
                ui.UIfinishBattle();
                break;
            }


            if (enemies.getActiveMember().Count == 0)
            {
                Debug.Log("Win");
                await ui.showLog("YOU WIN");
                moveToScene();
                ui.UIfinishBattle();
                break;
            }

            // SP refills to its maximum for the next turn.
            player.battleStatus.resetSp();
            foreach (Enemy enemy in enemies.getActiveMember()) enemy.battleStatus.resetSp();
        }
    }

    private void moveToScene()
    {
        SceneManager.LoadScene(targetSceneName);
    }

    /// <summary>
    /// A clash needs an active player-side task and an active enemy-side task at the same time;
    /// tasks from only one side never clash.
    /// </summary>
    private bool isSousai(Timeline timeline, int time)
    {
        var isPlayerAction = false;
        var isEnemyAction = false;

        foreach (var task in timeline.tasks)
            if (task.time == time)
                if (task.user.isActive())
                {
                    if (players.isMember(task.user))
                        isPlayerAction = true;
                    else if (enemies.isMember(task.user)) isEnemyAction = true;
                }

        return isPlayerAction && isEnemyAction;
    }

    public delegate UniTask execStateDelegate(State state, StateArgs args);

    /// <summary>
    /// Hooks are called over array copies so a state may remove itself. The player's states run
    /// only while the player is active, followed by those of each active enemy in team order.
    /// </summary>
    private async UniTask execState(Player player, Team Enemies, Timeline timeline, execStateDelegate func)
    {
        if (player.isActive())
            foreach (var state in player.battleStatus.states.ToArray())
            {
                var args = new StateArgs(state, player, timeline, ui);
                await func(state, args);
            }

        foreach (Enemy enemy in enemies.getActiveMember())
            foreach (var state in enemy.battleStatus.states.ToArray())
            {
                var args = new StateArgs(state, enemy, timeline, ui);
                await func(state, args);
            }
    }
}
