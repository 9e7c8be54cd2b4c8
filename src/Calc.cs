/*
 * Static formulas for base damage and for the element rate multiplier.
 */
using System;
using UnityEngine;

public class Calc
{
    /// <summary>
    /// For atk 10, dfn 5, size 5 and factor 50, the score goes to 100, then 125, then 125 * 50 / 50
    /// + 1 = 126.
    /// </summary>
    public static int calcDamage(int atk, int dfn, int size, int factor)
    {
        // 自分の攻撃力と敵の防御力の比から基礎得点を計算する。
        float score = (float)atk / dfn * 50;
        // 索敵対象（自機・敵）の大きさによる得点の補正
        score += size * 5;
        // その他の補正
        score = (int)(score * factor / 50 + 1);
        return (int)score;
    }

    // 相性倍率の計算
    public static double calcElement(ElementType userElement, ElementType targetElement)
    {
        if (userElement == ElementType.Nomal || targetElement == ElementType.Nomal) return 1.0f;
        // An element difference of 0 gives (4 % 3) - 1 = 0 and a rate of 1; a difference of 1
        // gives 1.5, and -1 gives about 0.67.
        double sa = ((int)userElement - (int)targetElement+4) %3-1;
        return Math.Pow(1.5f, sa);
    }
}
