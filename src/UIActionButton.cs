/*
 * While this button is selected, it fills the shared skill help panel with its action's SP cost
 * and help text; on deselect it clears and hides the panel. Start finds the panel by scene path.
 * UIActionSlot.setOptions assigns action, so the button must not be selected before that.
 */
using UnityEngine;
using Battle;
using Cysharp.Threading.Tasks;
using UnityEngine.EventSystems;
using TMPro;

public class UIActionButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public Action action;
    [SerializeField] GameObject textObj;
    private TMP_Text textMeshProText;
    private TMP_Text skillname;
    private RectTransform textRectTransform;
    private float displaySpeed = 0.05f;
    private float displayTimer = 0.5f;
    private Coroutine displayCoroutine;
    private Animator anim;
    private bool isDisplaying = false;

    private void Start()
    {
        textObj = GameObject.Find("UI/SelectAction/SkillHelpUI");
        textMeshProText = textObj.GetComponentInChildren<TMP_Text>();
        textRectTransform = textMeshProText.GetComponent<RectTransform>();
        textMeshProText.overflowMode = TextOverflowModes.Overflow;
        anim = GameObject.Find("UI/SelectAction/SkillHelpUI").GetComponent<Animator>();
    }

    public void OnSelect(BaseEventData eventData)
    {
        // The button's first child text is its label. An empty label marks an unused slot, which
        // shows no help.
        skillname = gameObject.GetComponentInChildren<TMP_Text>();
        if (textMeshProText != null && skillname.text != "")
        {
            textObj.SetActive(true);
            string infoCost = $"消費SP{action.cost}。";
            string ActionHelp = action.help;
            // The cost sentence is placed directly before the action's help text, with no
            // separator.
            string text = infoCost + ActionHelp;
            // テキストを設定
            textMeshProText.text = text;
            
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        textMeshProText.text = "";
        textObj.SetActive(false);
    }
}
