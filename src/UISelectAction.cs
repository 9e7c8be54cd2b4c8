/*
 * Drives the player's command menu. selectAction fills the attack, magic and item slots from the
 * player's skills, items and SP, then waits until a button press sets methodCompleted. A category
 * button opens one slot and locks the category row, and Escape closes the slots and unlocks it.
 * selectButton records the chosen action and its cost, and the enemy returned is whatever
 * UISelectTarget points at once the wait ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Cysharp.Threading.Tasks;

public class UISelectAction : MonoBehaviour{
    Canvas canvas;
    private UISelectTarget target;
    private GameObject esc;
    private GameObject HP;
    private GameObject playercostUI;
    private int cost;
    Canvas category;
    UIActionSlot attack, magic, item;

    private Action action;
    public GameObject currentbutton;
    private Player player;
    private Team team;
    public bool methodCompleted;



    private void Start(){
        canvas = GetComponent<Canvas>();
        playercostUI = GameObject.Find("UI/infoUI/PlayerCostUI");
        target = GameObject.Find("Target").GetComponent<UISelectTarget>();
        category = GameObject.Find("UI/SelectAction/Category").GetComponent<Canvas>();
        attack = GameObject.Find("UI/SelectAction/Attack").GetComponent<UIActionSlot>();
        magic = GameObject.Find("UI/SelectAction/Magic").GetComponent<UIActionSlot>();
        item = GameObject.Find("UI/SelectAction/Item").GetComponent<UIActionSlot>();
        esc = GameObject.Find("UI/SelectAction/EscBack");
        // The menu starts hidden; selectAction enables it for each turn.
        canvas.enabled = false;
        esc.SetActive(false);
    }
    void Update() {
        // エスケープキー取り消し
        if(Input.GetKey("escape")) {
            attack.setActive(false);
            magic.setActive(false);
            item.setActive(false);
            esc.SetActive(false);

            foreach (Button button in category.GetComponentsInChildren<Button>()) {
                button.interactable = true;
            }
            EventSystem.current.SetSelectedGameObject(category.transform.Find("攻撃").gameObject);
        }
    }

    public void selectAtack() {
        attack.setActive(true);
        magic.setActive(false);
        item.setActive(false);
        esc.SetActive(true);

        // Category buttons are disabled while a slot is open so navigation stays inside the slot,
        // and focus moves to the slot's first button.
        foreach (Button button in category.gameObject.GetComponentsInChildren<Button>()) {
            button.interactable = false;
        }
        EventSystem.current.SetSelectedGameObject(attack.gameObject.GetComponentInChildren<Button>().gameObject);

    }
    void returnAtack() {
        attack.setActive(false);
    }

    public void selectMagic() {
        magic.setActive(true);
        attack.setActive(false);
        item.setActive(false);
        esc.SetActive(true);

        foreach (Button button in category.gameObject.GetComponentsInChildren<Button>()) {
            button.interactable = false;
        }
        EventSystem.current.SetSelectedGameObject(magic.gameObject.GetComponentInChildren<Button>().gameObject);
    }
    void returnMagic() {
        magic.setActive(false);
    }

    public void selectItem() {
        item.setActive(true);
        attack.setActive(false);
        magic.setActive(false);
        esc.SetActive(true);

        foreach (Button button in category.gameObject.GetComponentsInChildren<Button>()) {
            button.interactable = false;
        }
        EventSystem.current.SetSelectedGameObject(item.gameObject.GetComponentInChildren<Button>().gameObject);
    }
    void returnItem() {
        item.setActive(false);
    }

    /// <summary>
    /// Called from a slot button: reads the Action from the UIActionButton on the selected object,
    /// hides every slot, and sets methodCompleted, which ends the wait in waitbutton.
    /// </summary>
    public void selectButton() {
        // 選択したアクションを登録
        currentbutton = EventSystem.current.currentSelectedGameObject;
        UIActionButton actionButton = currentbutton.GetComponentInChildren<UIActionButton>();
        action = actionButton.action;
        cost = action.cost;

        // UI変更
        attack.setActive(false);
        magic.setActive(false);
        item.setActive(false);
        esc.SetActive(false);
        methodCompleted = true;
    }

    async UniTask waitbutton(){
        foreach (Button button in category.GetComponentsInChildren<Button>()) {
            button.interactable = true;
        }
        EventSystem.current.SetSelectedGameObject(category.transform.Find("攻撃").gameObject);
        // アクションが選択されるまで条件を満たさないWaitをする（awaitするとアクションを待てる）
        await new WaitUntil(()=>methodCompleted == true);
    }

    public async UniTask<(Action action, Actor enemy)> selectAction(Player player, Team enemies) {
        // Cleared before waiting, or a true value left from the previous turn would end the wait
        // at once.
        methodCompleted = false;
        canvas.enabled = true;
        attack.setOptions(player.skills.getList(ActionType.Attack), player.battleStatus.Sp);
        magic.setOptions(player.skills.getList(ActionType.Magic), player.battleStatus.Sp);
        item.setOptions(player.items.getList(ActionType.Item), player.battleStatus.Sp);

        await waitbutton();

        canvas.enabled = false;
        esc.SetActive(false);

        // selectTarget maps the cursor index to a slot in allMember, so the returned Actor is the
        // enemy under the cursor at the moment of choice.
        return (action, enemies.allMember[target.selectTarget()]);
    }
}
