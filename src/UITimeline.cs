/*
 * Holds the scrollable list of UITask rows and the scroll offset baseY that every row reads when
 * placing itself. showTimeline rebuilds all rows from a Timeline, and insertTimeline animates one
 * new row in and then rebuilds. pick, unpick and sousai forward to rows whose Task matches. Arrow
 * keys scroll while locked is false, and focus scrolls until a given row is in view.
 */
using Cysharp.Threading.Tasks;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 時間軸のうちスクロール可能部分を表す
/// 
/// 本クラスは時間軸の表示個数とサイズを管理している（OTaskPrefabの機能ではない）
/// </summary>
public class UITimeline : MonoBehaviour{
    [SerializeField]
    /// 1マスのPrefab
    UITask UITaskPrefab;
    private RectTransform rtf;
    public float baseY {
        get;
        private set;
    }
    private List<UITask> prefabs;
    private Timeline timeline;

    //スクロール速度
    private float scrollspeed = 8;
    private int max;
    public bool locked = false;
    

    
    public void Start(){
        rtf = GetComponent<RectTransform>();
        prefabs = new List<UITask>();
    }

    public void resetPosition(){
        baseY = 0;
    }
    private void deletePrefabs(){
        foreach(UITask UITask in prefabs)
        {
            GameObject.Destroy(UITask.gameObject);
        }
        prefabs.Clear();
    }

    /// <summary>
    /// timelineを表示
    /// </summary>
    /// <param name="timeline"></param>
    public void showTimeline(Player player, Timeline timeline, int max = 200){
        // The default 200 leaves the stored max unchanged, so a limit passed once persists across
        // later rebuilds.
        if(max != 200)
            this.max = max;

        deletePrefabs();
        List<Task> sortList = new List<Task>(timeline.tasks.ToArray());
        // Player tasks come first and the rest by cost, highest first; a task whose rank here is
        // at or past max is hidden unless it is the player's.
        sortList.Sort((a,b)=>{
            //playerが先
            if(a.user==player){
                return b.user==player ? 0 : 1;
            }
            if(b.user==player){
                return -1;
            }
            //playerがいなければcostでソート
            return b.action.cost - a.action.cost;
        });

        
        
        
        // Rows are numbered in timeline order, not sortList order; the sort only decides which
        // rows are hidden.
        for(int i=0; i<timeline.tasks.Count; i++)
        {
            UITask obj = Instantiate(UITaskPrefab, rtf);
            UITask UITask = obj.GetComponent<UITask>();
            prefabs.Add(UITask);
            bool need_hide = this.max <= sortList.IndexOf(timeline.tasks[i]);
            if(timeline.tasks[i].user==player)
                need_hide = false;
            UITask.setTask(timeline.tasks[i], i, timeline.tasks.Count, need_hide);
            
        }
    }

    public void FixedUpdate(){
        // Down scrolling stops at (rows - 9) * 40, leaving nine rows in view, and up scrolling
        // stops at 0, in steps of 8 per fixed update.
        if(baseY < (prefabs.Count-9) * 40 && !locked){
            if(Input.GetKey(KeyCode.DownArrow))
            {
                baseY += scrollspeed;
            }
        }
        if(baseY > 0 && !locked && Input.GetKey(KeyCode.UpArrow)){
            baseY -= scrollspeed;
        }
    }
    /// <summary>
    /// Scrolls 8 per fixed step until the row fits the 360-unit window. With index 10 and baseY 0,
    /// 360 &lt;= 440, so it scrolls down until baseY reaches 88.
    /// </summary>
    public async UniTask focus(int index){
        while(true)
        {
            if(baseY + 360 <= (index+1)*40){
                baseY += scrollspeed;
            }
            else if(baseY > index*40) {
                baseY -= scrollspeed;
            }
            else{
                break;
            }
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }
    }

    public async UniTask insertTimeline(Task task, Timeline timeline, int index){
        // Focus scrolling, the shift of existing rows and the new row's grow-in start together.
        // The new row joins prefabs after the shifts finish, and the full rebuild runs last.
        UniTask fc = focus(index);

        UITask obj = Instantiate(UITaskPrefab, rtf);
        UITask UITask = obj.GetComponent<UITask>();
        UITask.setTask(task, index, prefabs.Count + 1, false);
        
        List<UniTask> insertions = new List<UniTask>();
        foreach (UITask UI in prefabs){
            insertions.Add(UI.insertion(index));
        }

        UniTask insertTo = UITask.insertTo();

        foreach(UniTask task_ in insertions){
            await task_;
        }
        prefabs.Add(UITask);
        await insertTo;

        await fc;
        showTimeline((Player)task.user, timeline);
    }

    public async UniTask pick(Task task){
        for (int i = 0; i < prefabs.Count; i++)
        {
            if(prefabs[i].getTask() == task)
            {
                // Scrolling to the row and its pick animation run together, and the pick does not
                // finish until unpick is called for the same task.
                UniTask fc = focus(i);
                await prefabs[i].pick();
                await fc;
            }
        }
    }

    public async UniTask unpick(Task task){
        await UniTask.CompletedTask;
        for (int i = 0; i < prefabs.Count; i++)
        {
            if(prefabs[i].getTask() == task)
            {
                await prefabs[i].unpick();
            }
        }
    }
    public async UniTask sousai(Task task){
        await UniTask.CompletedTask;
        for (int i = 0; i < prefabs.Count; i++)
        {
            if(prefabs[i].getTask() == task)
            {
                await prefabs[i].sousai();
            }
        }
    }


}
