/*
 * Battle screen front end: Start finds its child components by scene path, and the battle flow
 * calls this class for action selection, timeline, log, effects, damage and heal popups, and
 * end-of-battle hiding. showActors must run before damage or heal. It records the player and enemy
 * team and, on its first call only, builds the player HP display and one HP bar per enemy in
 * HpUIs. The firsttask flag marks that setup and also tells InfoUI whether to count the player's
 * HP number.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;
using Cysharp.Threading.Tasks;
using TMPro;
using System;
using UnityEngine.UI;
public class UI : MonoBehaviour
{

    UISelectAction UISelectAction;
    public UITimeline UITimeline;
    UILog uILog;
    UISwitch UISwitch;
    Actors3D Actors3D;
    showEffect effect;
    UIDamage UIDamage;
    UIHeal UIHeal;
    Player Player;
    Team Enemies;
    public InfoUI infoUI;
    List<GameObject> allUI = new List<GameObject>();
    (int width, int height) screenData;
    [SerializeField] GameObject textObj;
    [SerializeField] Image HPBar;
    [SerializeField] TMP_Text PlayerNameSpace;
    [SerializeField] UISelectTarget uiSelectTarget;
    List<Actor> enemyList = new List<Actor>();
    /// <summary>
    /// Maps each enemy actor to the "mask" transform inside its HP bar. showDamage and showHeal
    /// index into it, so an actor missing here throws KeyNotFoundException.
    /// </summary>
    Dictionary<Actor,Transform> HpUIs = new Dictionary<Actor, Transform>();
    public GameObject enemyHpUIPrefab;
    RectTransform canvasRectTrans;
    /// <summary>
    /// False until showActors finishes its one-time setup. It is also passed to InfoUI to choose
    /// how the player HP text updates.
    /// </summary>
    private bool firsttask;
    // Start is called before the first frame update
    void Start()
    {
        uILog = GameObject.Find("UI/Log").GetComponent<UILog>();
        textObj = GameObject.Find("SkillHelpUI");
        UITimeline = GameObject.Find("UI/Timeline").GetComponent<UITimeline>();
        UISelectAction = GameObject.Find("UI/SelectAction").GetComponent<UISelectAction>();
        uiSelectTarget = GameObject.Find("UI/Target").GetComponent<UISelectTarget>();
        Actors3D = GameObject.Find("3D").GetComponent<Actors3D>();
        effect = GameObject.Find("3D").GetComponent<showEffect>();
        UIDamage = GameObject.Find("UI/Damage").GetComponent<UIDamage>();
        UIHeal = GameObject.Find("UI/Heal").GetComponent<UIHeal>();
        infoUI = GameObject.Find("UI/infoUI/HPUI").GetComponent<InfoUI>();

        HPBar = GameObject.Find("UI/infoUI/HPUI/HPbar").GetComponent<Image>();
        PlayerNameSpace = GameObject.Find("UI/infoUI/HPUI/Playernamespace").GetComponent<TMP_Text>();
        canvasRectTrans = GameObject.Find("UI").GetComponent<RectTransform>();
        infoUI.SpUIText = GameObject.Find("UI/infoUI/PlayerCostUI").GetComponentInChildren<TMP_Text>();
        firsttask =false;
        textObj.SetActive(false);
        allUI.Add(GameObject.Find("UI/infoUI"));
        allUI.Add(GameObject.Find("UI/SelectAction"));
        allUI.Add(GameObject.Find("UI/Timeline"));
    }

    public async UniTask<(Action, Actor)> selectAction(Player player, Team enemies)
    {
        return await this.UISelectAction.selectAction(player, enemies);
    }
    public void showTimeline(Timeline timeline)
    {
        // Passes the player stored by showActors, which is null before that call.
        this.UITimeline.showTimeline(this.Player, timeline);
    }
    public async UniTask showLog(string logText)
    {
        await uILog.showLog(logText);
    }
    public void UIfinishBattle()
    {
        // Hides only the three objects added to allUI in Start.
        for(int i = 0;i < allUI.Count;i++)
        {
            allUI[i].SetActive(false);
        }
    }

    public async UniTask showEffect((Actor user,Action action) data)
    {
        List<(Actor user,Action action)> list = new List<(Actor user,Action action)>();
        // The effect's returned UniTask is not awaited, so this method completes while the effect
        // is still on screen.
        list.Add(data);
            effect.ActiveEffect(list);
        await UniTask.CompletedTask;
    }
    public async UniTask showActors(Player player, Team enemies)
    {
        await UniTask.CompletedTask;
        this.Player = player;
        this.Enemies = enemies;
        this.Actors3D.showActors(player, enemies);
        uiSelectTarget.setEnemies(enemies);
        if(!firsttask)
        {
            // Snapshot of living enemies. Later calls compare against it to find who has fallen
            // since the previous call.
            enemyList = enemies.getActiveMember();
            PlayerNameSpace.SetText(this.Player.name);
            infoUI.ChangeUIHPBar(HPBar, this.Player.battleStatus.MaxHp, this.Player.battleStatus.Hp,firsttask);
            foreach (Actor e in enemyList)
            {

                // World position of the enemy. The HP bar is parented to this UI object but placed
                // at that position plus a height offset.
                Vector3 enemypoints = this.Actors3D.getActorTransform(e);

                GameObject enemyHPObject = Instantiate(enemyHpUIPrefab, transform);
                Debug.Log(e.battleStatus.Size);
                // Enemies with Size under 4 get the bar 1 unit above them; larger ones get 1.3
                // units.
                if(e.battleStatus.Size < 4)
                {
                    enemyHPObject.transform.position = enemypoints + new Vector3(0,1,0);
                }else{
                    enemyHPObject.transform.position = enemypoints + new Vector3(0,1.3f,0);
                }
                HpUIs[e] = enemyHPObject.transform.Find("mask").GetComponent<Transform>();
                
            }
            firsttask =true;
        }
        // An enemy active at the previous call but not now has its whole HP bar (the mask's
        // parent) destroyed. enemyList is then refreshed to active members only, so each bar is
        // destroyed once.
        foreach(Actor e in enemyList)
        {
            if(!e.isActive())
            {
                Destroy(HpUIs[e].gameObject.transform.parent.gameObject);
            }
        }
        enemyList = enemies.getActiveMember();

    }
    public async UniTask damage((Actor, int) tuple)
    {
        Debug.Log($"{tuple.Item1.name}に{tuple.Item2}ダメージ");
        // The log is started first and awaited last, so the log text and the damage popup run at
        // the same time.
        UniTask log = showLog($"{tuple.Item1.name}に{tuple.Item2}ダメージ");
        await showDamage(tuple);
        await log;
    }
    public async UniTask damage(List<(Actor, int)> list)
    {
        string logtext = "";
        foreach ((Actor, int) t in list)
        {
            // Entries are shown one after another, each with its own log and a one-second popup,
            // so a list of three takes at least three seconds.
            logtext = $"{t.Item1.name}に{t.Item2}ダメージ";
            UniTask log = showLog(logtext);
            await showDamage(t);
            await log;
        }

    }

    private async UniTask showDamage((Actor, int) tuple)
    {

        // The player updates the screen HP bar; any other actor must have an entry in HpUIs.
        if (tuple.Item1 == Player)
        {
            infoUI.ChangeUIHPBar(HPBar, tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp, firsttask);
        }
        else
        {
            infoUI.ChangeHPBar(HpUIs[tuple.Item1], tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp);
        }
        UIDamage.setActive(true);
        Vector3 myposition = Actors3D.getActorTransform(tuple.Item1);
        UIDamage.SetPosition(tuple.Item1, Enemies, myposition);
        string damage = tuple.Item2.ToString();
        UIDamage.setText(damage);
        // The popup stays for 1000 ms before hiding, and the caller waits that long.
        await UniTask.Delay(1000);
        UIDamage.setActive(false);
    }

    public async UniTask heal((Actor, int) tuple)
    {
        await showHeal(tuple);
    }
    public async UniTask heal(List<(Actor, int)> list)
    {
        foreach ((Actor, int) t in list)
        {
            await showHeal(t);
        }

    }

    private async UniTask showHeal((Actor, int) tuple)
    {
        Debug.Log($"{tuple.Item1.name}に{tuple.Item2}の回復");
        if (tuple.Item1 == Player)
        {
            infoUI.ChangeUIHPBar(HPBar, tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp, firsttask);
        }
        else
        {
            infoUI.ChangeHPBar(HpUIs[tuple.Item1], tuple.Item1.battleStatus.MaxHp, tuple.Item1.battleStatus.Hp);
        }
        UIHeal.setActive(true);
        // Heal placement ignores the actor's world position, unlike damage placement.
        UIHeal.SetPosition(tuple.Item1, Enemies);
        string heal = tuple.Item2.ToString();
        UIHeal.setText(heal);
        await UniTask.Delay(1000);
        UIHeal.setActive(false);
    }
}
