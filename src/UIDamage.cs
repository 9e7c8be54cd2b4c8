/*
 * Shows a damage number in a TMP text that starts disabled; setActive toggles the text component
 * to show or hide it. Enemy positions come from a hand-placed table keyed by team size and the
 * enemy's index. Any other actor goes to one fixed spot.
 */
using UnityEngine;
using Battle;
using Cysharp.Threading.Tasks;
using TMPro;

public class UIDamage : MonoBehaviour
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

    public (float x, float y) getPosition(int allNum, int num)
    {
        (float x, float y) position = (3f, 3f);
        // With a single enemy, num is ignored.
        if (allNum == 1)
        {
            position = (-72.9f, 0);
        }
        else if (allNum == 2)
        {
            if (num == 0)
            {
                position = (-74.1f, 20);
            }
            else
            {
                position = (25f, 3.5f);
            }
        }
        else if (allNum == 3)
        {
            if (num == 0)
            {
                position = (-71.1f, 36.7f);
            }
            else if (num == 1)
            {
                position = (21f, 13.4f);
            }
            else if (num == 2)
            {
                position = (-175f, -6.6f);
            }
        }
        else if (allNum == 4)
        {
            if (num == 0)
            {
                position = (-76f, 25f);
            }
            else if (num == 1)
            {
                position = (30f, 0f);
            }
            else if (num == 2)
            {
                position = (-173.4f, 9.2f);
            }
            else if (num == 3)
            {
                position = (116f, 35f);
            }
        }
        else
        {
            if (num == 0)
            {
                position = (135, 29);
            }
            else if (num == 1)
            {
                position = (-60, 40);
            }
            else if (num == 2)
            {
                position = (-276.5f, 58.3f);
            }
            else if (num == 3)
            {
                position = (-173, -10);
            }
            else
            {
                position = (32, 50);
            }
        }

        return position;
    }

    /// 敵であれば左側から配置
    /// 味方であれば右側から配置
    public void SetPosition(Actor actor, Team enemies, Vector3 myposition)
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        if (enemies.isMember(actor))
        {
            // The index counts every member, fallen or not, and Count is the full team size, so
            // popup spots stay fixed as enemies fall. For example, the second of three enemies
            // (num 1) gets (21, 13.4).
            int num = enemies.allMember.IndexOf(actor);
            (float x, float y) position = getPosition(enemies.Count, num);
            // Only z comes from the world position; x and y are the table's local coordinates.
            Vector3 dmgpos = new Vector3(position.x, position.y, myposition.z);
            rectTransform.localPosition = dmgpos;

            return;
        }
        
        // Actors outside the enemy team use this fixed local position.
        rectTransform.localPosition = new Vector3(170, -80, 0);
        return;

    }
}
