/*
 * setTask fills a timeline row with the action name or a hidden placeholder, the user's icon and
 * the target icons, and setPosition lays the row out every frame. Layout uses the row's number,
 * the timeline's scroll baseY and the offsets fixX, fixY and fixScale. The async methods change
 * only those offsets, so slide-in, shift-down and pick effects all show through setPosition. pick
 * and unpick are a pair: pick holds its raised state until unpick clears picked.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UITimelineの子オブジェクト
/// 該当する行動の情報表示とアニメーションを行う
/// </summary>
internal class UITask : MonoBehaviour{

    private TMP_Text tmp;
    private Image userIcon;
    private Task task;
    private new Canvas canvas;
    private Canvas targetIconsCanvas;
    private List<Image> targetIcons;
    private Image targetIcon;

    private float taskHeight = 40;
    private float windowHeight = 160;
    private float fixScale = 1;
    private RectTransform rtf;
    private int number;
    private int maxNumber;
    private UITimeline UITimeline;
    private Image secretImg;

    private float fixY = 0;
    private float fixX = 0;
    private bool picked = false;


    /// <summary>
    /// Relies on the prefab's child order: 0 text, 1 user icon, 2 a canvas holding five target
    /// icons, 3 the single target icon, 5 the placeholder image.
    /// </summary>
    public void Awake(){
        canvas = GetComponent<Canvas>();
        tmp = transform.GetChild(0).GetComponent<TMP_Text>();
        secretImg = transform.GetChild(5).GetComponent<Image>();

        targetIcons = new List<Image>();
        userIcon = transform.GetChild(1).GetComponent<Image>();
        Transform child = transform.GetChild(2).transform;
        targetIconsCanvas = child.GetComponent<Canvas>();
        for(int i=0; i<5; i++)
        {
            targetIcons.Add(child.GetChild(i).GetComponent<Image>());
        }

        targetIcon = transform.GetChild(3).GetComponent<Image>();
        UITimeline = GetComponentInParent<UITimeline>();
        rtf = GetComponent<RectTransform>();
    }
    //asyncは面倒なので表示とかのアニメーションだけ実装する（隠蔽したやつをやる）
    public void Update(){
        //Task単品でYを計算する
        setPosition();
    }
    
    /// <summary>
    /// 対応したTaskと要素番号を指定し、Taskを表示する
    /// </summary>
    /// <param name="task">表示させたいTask</param>
    /// <param name="number">Taskの表示順番</param>
    public void setTask(Task task, int number, int maxNumber, bool hide){
        this.task = task;
        this.number = number;
        // Stored as the last valid index, used to set sibling order in the lower curved zone.
        this.maxNumber = maxNumber -1;
        //Textを最新に
        if(hide){
            tmp.SetText("", true);
            secretImg.enabled = true;
        }else{
            tmp.SetText(task.action.name, true);
            secretImg.enabled = false;
        }
            userIcon.sprite = Sprite.Create(task.user.icon, new Rect(0,0,task.user.icon.width,task.user.icon.height), Vector2.zero);

        switch (task.action.targetType){
            case TargetType.Enemy:
                targetIcon.enabled = true;
                targetIcon.sprite = Sprite.Create(task.target.img, new Rect(0,0,task.target.img.width,task.target.img.height), Vector2.zero);
                break;
            case TargetType.AllEnemies:
                targetIconsCanvas.enabled = true;
                // Icons come from the target team's active members in order; slots past the active
                // count are disabled.
                List<Actor> team = task.targetTeam.getActiveMember();
                for(int i = 0; i < 5; i++)
                {
                    if(i < team.Count)
                    {
                        targetIcons[i].sprite = Sprite.Create(team[i].img, new Rect(0,0,team[i].img.width,team[i].img.height), Vector2.zero);
                    }else{
                        targetIcons[i].enabled = false;
                    }
                }
                break;
            case TargetType.Self:
                targetIcon.enabled = true;
                targetIcon.sprite = Sprite.Create(task.user.img, new Rect(0,0,task.user.img.width,task.user.img.height), Vector2.zero);
                break;
            default:
                break;
        }


        setPosition();
    }

    public Task getTask(){
        return task;
    }

    private void setPosition(){
        // Row 0 sits at windowHeight 160 and each later row 40 lower, moved by scroll and fixY;
        // row 5 with baseY 0 gives 160 - 200 = -40.
        float y = windowHeight + UITimeline.baseY -  taskHeight*number + fixY;
        float narrowRate = 2;
        float edgeY = 160;
        float curveWidth = 200 - edgeY;
        // Beyond ±160 the row bends onto a quarter-sine curve and shrinks: the overshoot is capped
        // at 80, so with fixX 0 the position stays between 160 and 200 in size and the scale
        // between 1 and 0.75. For y = -200 the overshoot is 40, which gives a position of about
        // -188 and a scale of about 0.93.
        if(y<-edgeY)
        {
            float y2 = Mathf.Min(-y-edgeY, curveWidth*narrowRate) + fixX;
            float y3 = Mathf.Cos(Mathf.PI/2*y2/curveWidth/narrowRate)/4+0.75f;
            y3 *= fixScale;

            rtf.localPosition = new Vector2(0, -edgeY - curveWidth*Mathf.Sin(Mathf.PI/2*y2/curveWidth/narrowRate));
            rtf.localScale = new Vector2(y3 ,y3);
            // In both curved zones, rows nearer the straight band get higher sibling indices and
            // draw over farther ones.
            transform.SetSiblingIndex(maxNumber-number);
        }else if(y>edgeY)
        {
            float y2 = Mathf.Min(y-edgeY, curveWidth*narrowRate) + fixX;
            float y3 = Mathf.Cos(Mathf.PI/2*y2/curveWidth/narrowRate)/4+0.75f;

            rtf.localPosition = new Vector2(0, edgeY + curveWidth*Mathf.Sin(Mathf.PI/2*y2/curveWidth/narrowRate));
            rtf.localScale = new Vector2(y3 ,y3);
            transform.SetSiblingIndex(number);
        }else
        {
            rtf.localPosition = new Vector2(fixX, y);
            rtf.localScale = new Vector2(fixScale, fixScale);
        }
    }

    ///時間差で出現するTask
    public async UniTask insertTo(){
        fixScale = 0;
        fixX = -80;

        for (int i = 0; i < 10; i++)
        {
            fixScale += 0.1f;
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }
        fixScale = 1;
        for (int i = 0; i < 5; i++)
        {
            fixX += 16;
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }
        fixX = 0;
    }

    public async UniTask insertion(int index){
        int vec = 1;
        int speed = 4;

        // Runs on every existing row when a task is inserted at index. Rows at or after it take
        // the next number and get fixY +40, which ten steps of -4 bring back to 0, so they slide
        // down one row instead of jumping.
        maxNumber++;
        if(index <= number)
        {
            number++;
            fixY += taskHeight;
            vec = -1;
        }else{
            vec = 0;
        }

        for (int i = 0; i < 10; i++)
        {
            fixY += speed * vec;
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }
    }
    /// <summary>
    /// Reveals the name, draws the row above its siblings with sorting order 100, grows it by 1.05
    /// and moves it 8 left on each of five steps, then waits for unpick before reversing.
    /// </summary>
    public async UniTask pick(){
        tmp.SetText(task.action.name, true);
        secretImg.enabled = false;
    
        canvas.overrideSorting = true;
        canvas.sortingOrder = 100;
        int xspeed = 8;
        float scaleRate = 1.05f;
        for (int i = 0; i < 5; i++)
        {
            fixScale *= scaleRate;
            fixX -= xspeed;
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }

        picked = true;
        await UniTask.WaitUntil(()=>!picked);

        canvas.overrideSorting = false;

        for (int i = 0; i < 5; i++)
        {
            fixScale /= scaleRate;
            fixX += xspeed;
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }
        fixScale = 1;
    }

    public async UniTask unpick(){
        await UniTask.CompletedTask;
        picked = false;
    }

    /// <summary>
    /// Replaces the row text with 相殺 and removes the placeholder.
    /// </summary>
    public async UniTask sousai(){
        await UniTask.CompletedTask;
        tmp.SetText("相殺", true);
        secretImg.enabled = false;
    }
}
