/*
 * Character-select screen. Start builds one button per entry in PlayerData._List, looks up the
 * text objects and hooks each button's click. Update then moves a selection index with the arrow
 * or A/D keys, refreshes the name and type texts, and selects the matching button every frame.
 * Clicking any button loads the battle scene and adds a Player built from the selected entry to
 * the team.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
class SelectMenu : MonoBehaviour
{

    [SerializeField] private GameObject CharacterPrefab;
    private List<PlayerParam> Players = new List<PlayerParam>(); //キャラクター
    private List<Button> PlayerObjects = new List<Button>(); //キャラクター選択をするやつ
    private GameObject CharacterParent; //スピナー

    private int index = 0; //indexの値によって選択キャラクターを判断する
    /// <summary>
    /// Edge flags: cleared on a key press and reset on release, so holding a key moves the index
    /// only once.
    /// </summary>
    private bool leftflag = true;
    private bool rightflag = true;

    private TextMeshProUGUI playerName; //キャラクター名
    private TextMeshProUGUI playerType; //キャラクタータイプ
    private TextMeshProUGUI playerExplanation; //キャラクター説明文
    private string targetSceneName = "batlescene";
    /// <summary>
    /// Type labels are indexed like Players; Start pads the list with placeholders so every index
    /// has a label.
    /// </summary>
    private List<string> typeList = new List<string>();
    private List<GameObject> PlayerObj;
    public TeamData team;

    // Start is called before the first frame update
    void Start()
    {
        // マウスを非表示
        Cursor.visible = false;
        // マウスを画面中央に固定
        Cursor.lockState = CursorLockMode.Locked;
        team.players = new Team();
        CharacterParent = GameObject.Find("player");
        Players = PlayerData._List;
        // Order matters: buttons must exist before SetListeners hooks them, and the texts must be
        // found before the first Update writes to them.
        setCharacterData();
        getObjects();
        SetListeners();
        typeList.Add("格闘タイプ");
        typeList.Add("魔法タイプ");
        while(typeList.Count < Players.Count){
            typeList.Add("仮タイプ");
        }
    }

    void SetListeners()
    {
        //Playerに選択ボタン追加
        for (int i = 0; i < PlayerObjects.Count; i++)
        {
            // Every button calls the same handler, so the character chosen is the current index,
            // not the button that was clicked.
            PlayerObjects[i].onClick.AddListener(TaskOnClick);
        }
    }

    //シーン遷移
    public void moveToScene()
    {
        // LoadScene completes on a later frame, so the lines below still run in this scene.
        SceneManager.LoadScene(targetSceneName);
        Player player = new Player(PlayerData._List[index]);
        team.players.addMember(player);
    }

    void TaskOnClick()
    {
        moveToScene();
    }

    void Update()
    {

        setCharacter(Players); //選択キャラクター更新
        changeSelectedButton(index); //ボタン色変更(※今の状態では色表示されないです。)

        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            if (leftflag == true)
            {
                leftflag = false;
                if (index > 0)
                {
                    index--;
                }
            }
        }
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            if (rightflag == true)
            {
                rightflag = false;
                // The index stays within 0 to PlayerObjects.Count - 1 and does not wrap at either
                // end.
                if (index < PlayerObjects.Count - 1)
                {
                    index++;
                }
            }
        }

        //二回連続でキャラクター選択しない処理
        if (!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.A))
        {
            leftflag = true;
        }
        if (!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.D))
        {
            rightflag = true;
        }
    }

    //キャラクター設定
    void setCharacter(List<PlayerParam> players)
    {
        playerName.text = players[index].name;
        playerType.text = typeList[index];
    }

    //選択ボタン色変更
    void changeSelectedButton(int num)
    {
        // Selecting the button every frame keeps keyboard focus on the indexed character.
        PlayerObjects[num].Select(); //選択キャラクターのボタン選択状態にする
    }

    //キャラクターボタン生成とスピナー
    void setCharacterData()
    {
        //キャラクター数分生成
        for (int i = 0; i < Players.Count; i++)
        {
            //キャラクターボタン生成
            GameObject obj = Instantiate(CharacterPrefab);
            // Each button is parented under the player object, given the character's image as its
            // sprite, and spaced out: with step = 1200/(2n) in integer math, x = 750 - n*step/2 +
            // i*step, so n=3 gives 450, 650 and 850 at y 350.
            PlayerObjects.Add(obj.GetComponent<Button>());
            obj.transform.parent = CharacterParent.transform;

            //キャラクター写真設定
            PlayerObjects[i].GetComponent<Image>().sprite = Sprite.Create(Players[i].image, new Rect(0, 0, Players[i].image.width, Players[i].image.height), Vector2.zero);

            //キャラクター設置位置調整
            obj.GetComponent<RectTransform>().anchoredPosition
            = new Vector2(750 - Players.Count * (1200 / (2 * Players.Count)) / 2 + i * (1200 / (2 * Players.Count)),
            350);
        }
    }

    //テキスト類取得
    void getObjects()
    {
        // GameObject.Find returns only active objects, so these named text objects must be active
        // when Start runs.
        playerName = GameObject.Find("name").GetComponent<TextMeshProUGUI>();
        playerType = GameObject.Find("type").GetComponent<TextMeshProUGUI>();
        playerExplanation = GameObject.Find("explanation").GetComponent<TextMeshProUGUI>();
    }
}
