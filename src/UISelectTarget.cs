/*
 * Moves a target arrow over enemies with the left and right arrow keys. index is a free counter
 * that selectTarget folds into a slot of enemies.allMember, and FixedUpdate skips inactive enemies
 * and places the arrow above the chosen one. Nothing moves until setEnemies or changeflag sets
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISelectTarget : MonoBehaviour{
    [SerializeField]
    private int target;
    [SerializeField]
    private int index;
    private RectTransform arrowTransform;
    private Actors3D actors3d;
    private Team enemies;
    //更新するか
    private bool flag;
    
    //更新するかを変更
    public void changeflag(bool is_operatable){
        flag = is_operatable;
    }


    private void Start(){
        actors3d = GameObject.Find("3D").GetComponent<Actors3D>();
        arrowTransform = GameObject.Find("Target").GetComponent<RectTransform>();

    }

    //明示的にフラグを変更しないでも、先に敵情報だけを得ることができる
    public void setEnemies(Team enemies) 
    {
        this.enemies = enemies;
        if(!flag){
            flag = true;
        }
    }

    /// <summary>
    /// Each arrow key moves the index once per press and is re-armed only after the key is
    /// released.
    /// </summary>
    private bool leftflag = true;
    private bool rightflag =true;
    public int selectTarget(){
        // Wraps index into 0..Count-1 even when negative: index -1 with 3 enemies gives ((-1 % 3)
        // + 3) % 3 = 2.
        int index2 = ((index%enemies.Count) + enemies.Count)%enemies.Count;
        // Slots are walked in the order 4, 2, 0, 1, 3, skipping any not below Count; with 3
        // enemies the order is 2, 0, 1, so index2 = 2 returns slot 1.
        int[] targetIndex = {4, 2, 0, 1, 3};
        int j = 0;
        for (int i = 0; i < 5; i++)
        {
            if (targetIndex[i] < enemies.Count)
            {
                if (index2 == j)
                    return targetIndex[i];
                j++;
            }
        }
        return 0;
    }

    
    private void FixedUpdate(){
        if(flag)
        {
            //矢印の表示位置を変更
            if(Input.GetKey(KeyCode.LeftArrow)&& leftflag)
            {
                leftflag = false;
                index--;
            }
            if(Input.GetKey(KeyCode.RightArrow)&& rightflag)
            {
                rightflag = false;
                index++;
            }
            if (!Input.GetKey(KeyCode.LeftArrow)){
                leftflag = true;
            }
            if (!Input.GetKey(KeyCode.RightArrow)){
                rightflag = true;
            }

            target = selectTarget();

            if(enemies.allMember[selectTarget()].isActive())
            {    
                setCursorTransform(selectTarget());
            }else
            {
                // When the pointed enemy is inactive but some are active, the index steps forward
                // up to five times until it lands on an active enemy.
                if(enemies.getActiveMember().Count > 0)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        index++;
                        if(enemies.allMember[selectTarget()].isActive())
                        {    
                            setCursorTransform(selectTarget());
                            return;
                        }
                    }
                }    
            }
        }
    }
    //矢印を移動させる
    private void setCursorTransform(int i){
        Vector3 targetPos = actors3d.getActorTransform(enemies.allMember[i]);
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, targetPos);
        // The arrow sits 150 pixels above the enemy's projected screen position.
        screenPos.y += 150;
        arrowTransform.position = screenPos;
    }
}
