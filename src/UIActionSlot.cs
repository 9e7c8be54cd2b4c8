/*
 * Manages a fixed set of action buttons taken from this object's children. Start wires each child
 * Button's click to UISelectAction.selectButton, disables it, and hides the canvas. setOptions
 * fills the first buttons with the given actions, enables and colors each by whether its SP cost
 * fits, and blanks and disables the rest. setActive shows or hides the whole canvas.
 */
using Battle;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameMaster;


public class UIActionSlot : MonoBehaviour
{
    Canvas canvas;
    public List<Button> command;
    public List<TextMeshProUGUI> CommandText;
    Action action;
    public string ActiveColor = "#dfbc75";
    public string InactiveColor = "#555555";
    public void Start()
    {
        UISelectAction uISelectAction = GameObject.Find("SelectAction").GetComponent<UISelectAction>();
        command = new List<Button>();
        canvas = GetComponent<Canvas>();
        // Only children that have a Button are kept, so command index i is the i-th button child,
        // not necessarily the i-th child.
        for(int i = 0;i < transform.childCount;i++)
        {
            Button button = transform.GetChild(i).GetComponent<Button>();
            TextMeshProUGUI description = transform.GetChild(i).GetComponent<TextMeshProUGUI>();
            Debug.Log(description);
            if (button)
            {
                button.onClick.AddListener(uISelectAction.selectButton);
                button.interactable = false;
                command.Add(button);
                CommandText.Add(description);
            }
        }
        canvas.enabled = false;
    }
    public void setOptions(List<Action> slot,int limitSp)
    {
        
        // slot.Count must not exceed command.Count, or command[i] throws
        // ArgumentOutOfRangeException.
        for(int i = 0;i < slot.Count;i++)
        {
            TMP_Text buttonText = command[i].GetComponentInChildren<TMP_Text>(); //ボタンのテキスト部分だけ参照
            UIActionButton actionButton = command[i].GetComponent<UIActionButton>(); //説明文UI表示用にアクションを参照
            // An action is affordable when its cost is at most limitSp: with 5 SP, a cost-5 action
            // is enabled and a cost-6 one is greyed out.
            if(limitSp >= slot[i].cost)
            {
                command[i].interactable = true;
                Color color;
                // If the hex string fails to parse, the text keeps its previous color, but
                // interactable is still updated.
                if (ColorUtility.TryParseHtmlString(ActiveColor, out color))
                {
                    // HTMLカラーコードからColorを取得できた場合はフォントの色を変更
                    buttonText.color = color;
                }
            }else{
                command[i].interactable = false;
                Color color;
                if (ColorUtility.TryParseHtmlString(InactiveColor, out color))
                {
                    // HTMLカラーコードからColorを取得できた場合はフォントの色を変更
                    buttonText.color = color;
                }
            }
            buttonText.text = slot[i].name;
            // Gives the button's help handler the action whose cost and help it shows when
            // selected.
            actionButton.action = slot[i];
        }
        // Leftover buttons get empty text, which UIActionButton treats as having no help to show.
        for(int i = slot.Count;i < command.Count;i++)
        {
            command[i].interactable = false;
            command[i].GetComponentInChildren<TMP_Text>().text = "";
        }
    }
    public void setActive(bool boolean)
    {
        canvas.enabled = boolean;
    }
}
