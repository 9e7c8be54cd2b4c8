/*
 * Animates HP displays for the battle screen: a filled Image with a numeric label for the player,
 * and a Transform whose x scale changes for each enemy. Each public call stores a target ratio in
 * shared fields and starts a coroutine. The coroutine lerps from the bar's current state to that
 * ratio over animationSpeed seconds, then snaps to the exact value. Start must run before
 * ChangeUIHPBar, because that coroutine writes to the two text fields Start looks up. SetSpUI only
 * rewrites the SP label.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Cysharp.Threading.Tasks;
using UnityEngine.UI;
using System.Collections;

public class InfoUI : MonoBehaviour
{

    private int costSP; //コスト
    [SerializeField] private GameObject playercostUI;
    [SerializeField] private TMP_Text PlayerNameSpace;
    public TMP_Text SpUIText;
    [SerializeField] private Image HPBar;
    private float maxHPValue;
    private float PerHP;
    private float currentHPValue;
    private TMP_Text currentHPText;
    [SerializeField] private TMP_Text MaxHPUI;
    /// <summary>
    /// Length in seconds of every bar animation; each coroutine compares elapsed Time.time against
    /// it.
    /// </summary>
    private float animationSpeed = 0.2f;
    private float initialcurrentHPValue;
    private float targetHP;
    void Start(){
        MaxHPUI = GameObject.Find("UI/infoUI/HPUI/HPbar/CurrentHP/currentHPText/MaxHP").GetComponent<TMP_Text>();
        currentHPText = GameObject.Find("UI/infoUI/HPUI/HPbar/CurrentHP/currentHPText").GetComponentInChildren<TMP_Text>();
    }
    public void ChangeUIHPBar(Image bar, int maxHP, int currentHP, bool firsttask) {
        //初期化
        currentHPValue = currentHP;
        maxHPValue = maxHP;
        // Fill ratio, e.g. 30 of 120 HP gives 0.25. A maxHP of 0 makes this float division give
        // infinity or NaN rather than throw.
        PerHP = currentHPValue / maxHPValue;
        targetHP = PerHP;
        // HPバーのスムーズな変化を始める
        StartCoroutine(AnimateUIHPBar(bar,firsttask));
        
        // Assigned after StartCoroutine, which runs the coroutine up to its first yield at once.
        // The coroutine has therefore already read the previous value, so the label counts from
        // the old HP to the new one.
        initialcurrentHPValue = currentHP;

    }
    public void ChangeHPBar(Transform bar, int maxHP, int currentHP) {
        //初期化
        currentHPValue = currentHP;
        float maxHP_float = maxHP;
        // Inverted ratio: 30 of 120 HP gives 1 - 0.25 = 0.75. A full-health actor gets x scale 0
        // and an empty one gets 1.
        PerHP = 1 - currentHPValue / maxHP_float;
        targetHP = PerHP;
        // HPバーのスムーズな変化を始める
        StartCoroutine(AnimateHPBar(bar));
    }

    private IEnumerator AnimateUIHPBar(Image bar, bool firsttask) {
        // With firsttask false, max and current HP text are written directly and the count start
        // equals the target, so the number does not count. With true, the previous HP is shown and
        // counts toward the new value.
        if(!firsttask)
        {
        MaxHPUI.text = maxHPValue.ToString();
        currentHPText.text = currentHPValue.ToString();
        initialcurrentHPValue = currentHPValue;
        }else{
        currentHPText.text = initialcurrentHPValue.ToString();
        }
        // Start values are captured once, so each frame lerps between fixed endpoints rather than
        // from the previous frame's result.
        float initialFillAmount = bar.fillAmount;
        float initialHP = initialcurrentHPValue;
        float startTime = Time.time;

        while (Time.time - startTime < animationSpeed)
        {
            // Runs from 0 to just under 1; 0.1 s into a 0.2 s animation it is 0.5.
            float fraction = (Time.time - startTime) / animationSpeed;

            // HPバーのFillAmountをスムーズに変化させる
            bar.fillAmount = Mathf.Lerp(initialFillAmount, targetHP, fraction);
            
            // HPの数値も同様に変化させる
            float displayHP = Mathf.Lerp(initialHP, currentHPValue, fraction);
            currentHPText.text = Mathf.Round(displayHP).ToString();

            yield return null;
        }

        // The loop ends before fraction reaches 1, so the exact final fill and number are set
        // here.
        bar.fillAmount = targetHP;
        currentHPText.text = Mathf.Round(currentHPValue).ToString();
    }

    private IEnumerator AnimateHPBar(Transform bar)
    {
        Vector3 initialScale = bar.localScale;
        // Only x is animated; y and z keep the bar's current values.
        Vector3 targetScale = new Vector3(targetHP, initialScale.y, initialScale.z);

        float startTime = Time.time;
        while (Time.time - startTime < animationSpeed)
        {
            float fraction = (Time.time - startTime) / animationSpeed;
            Vector3 currentScale = Vector3.Lerp(initialScale, targetScale, fraction);
            bar.localScale = currentScale;

            yield return null;
        }

        // Ensure the bar reaches the exact target scale
        bar.localScale = targetScale;
    }
    
    public void SetSpUI(int SpUI)
    {
        // Replaces the whole label with a fixed prefix followed by the given SP value.
        SpUIText.text = $"残りSP:{SpUI}";
    }
}
