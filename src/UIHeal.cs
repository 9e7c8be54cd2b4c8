/*
 * Heal counterpart of the damage popup: a TMP text disabled at start and toggled by setActive.
 * Enemies are spread horizontally by their index among active members, 200 units apart; everyone
 * else goes to one fixed position.
 */
using UnityEngine;
using Battle;
using Cysharp.Threading.Tasks;
using TMPro;

public class UIHeal : MonoBehaviour
{
    private TMP_Text tMP_Text;
    private void Awake()
    {
        tMP_Text = GetComponent<TMP_Text>();
        tMP_Text.enabled = false;
    }

    public void setText(string text)
    {
        tMP_Text.text = text;
    }
    public void setActive(bool active)
    {
        tMP_Text.enabled = active;
    }

    /// 敵であれば左側から配置
    /// 味方であれば右側から配置
    public void SetPosition(Actor actor, Team enemies)
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        if (enemies.isMember(actor))
        {
            int num = enemies.getActiveMember().IndexOf(actor);
            // Uses the index among living enemies, so spots shift as enemies fall: index 0 gives x
            // -400 and index 2 gives x 0. An enemy at 0 HP is not in that list, so IndexOf gives
            // -1 and x becomes -600.
            rectTransform.localPosition = new Vector3((num - 2) * 200,300, 0);
            return;
        }
        rectTransform.localPosition = new Vector3(-400, -100, 0);
        return;

    }
}
