/*
 * Shows battle log lines as instantiated text objects under UI/Log, with the newest at the bottom
 * and at most five kept, and types each new line out one character per fixed step.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class UILog : MonoBehaviour {
    public TextMeshProUGUI logTMP;
    [SerializeField] private GameObject logtextfield;
    private Transform ParentTransform;
    private List<GameObject> logList = new List<GameObject>();
    private int maxLogCount = 5;

    void Start(){
        ParentTransform = GameObject.Find("UI/Log").transform;
    }
    public async UniTask showLog(string logText) {
        // ログに新規のログを追加
        GameObject newlog = Instantiate(logtextfield, ParentTransform);
        logTMP = newlog.GetComponent<TextMeshProUGUI>();
        logTMP.text = logText;
        
        // Existing entries shift up 130 units before the new one goes in at index 0; a sixth entry
        // is then destroyed, so at most five remain.
        foreach(GameObject log in logList){
            log.transform.position += new Vector3(0, 130, 0);
        }
        logList.Insert(0, newlog);
        if(logList.Count > maxLogCount){
            Destroy(logList[maxLogCount]);
            logList.RemoveAt(maxLogCount);
        }

        //一文字ずつ表示
        logTMP.maxVisibleCharacters = 1;
        for (int i = 1; i <= logText.Length; i++)
        {
            logTMP.maxVisibleCharacters = i;
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate);
        }
        await UniTask.Delay(500);
    }
}
