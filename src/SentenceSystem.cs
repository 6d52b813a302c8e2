/*
 * Supplies turret display text by turret number. TurretName returns a fixed English name.
 * TurretInfo returns a stat card in Japanese when the system language is Japanese and in English
 * otherwise; each card gives attack and range grades, then a short effect description. Numbers 3,
 * 7 and 11, and any number outside 1 to 12, give an empty string in both methods.
 */
using UnityEngine;

public class SentenceSystem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Unlike TurretInfo, the name does not depend on the system language.
    /// </summary>
    public string TurretName(int num)
    {
        string str;

        // Uses the same case numbers as TurretInfo, so one turret number selects both the name and
        // the card.
        switch (num)
        {
            case 1:
                str = "Acid";
                break;
            case 2:
                str = "Cannon";
                break;
            case 3:
                str = string.Empty;
                break;
            case 4:
                str = "Crystal";
                break;
            case 5:
                str = "Fire";
                break;
            case 6:
                str = "Gatling";
                break;
            case 7:
                str = string.Empty;
                break;
            case 8:
                str = "Hammer";
                break;
            case 9:
                str = "Laser";
                break;
            case 10:
                str = "Machinegun";
                break;
            case 11:
                str = string.Empty;
                break;
            case 12:
                str = "Plasma";
                break;
            // Zero, negative numbers and numbers above 12 land here.
            default:
                str = string.Empty;
                break;
        }

        return str;
    }

    public string TurretInfo(int num)
    {
        string str;

        //システムの言語名をstrに代入
        string lang = Application.systemLanguage.ToString();

        // Compares the enum's name text, so only Japanese selects these cards and every other
        // language falls to English.
        if (lang == "Japanese")
        {
            switch (num)
            {
                case 1:
                    str = "攻撃力\u3000  -\n攻撃範囲  D\n\nHPが多いほどダ\nメージを受ける\n毒状態にします。";
                    break;
                case 2:
                    str = "攻撃力\u3000  A\n攻撃範囲  D\n\n高い攻撃力で\n複数の敵を\n攻撃します。";
                    break;
                case 3:
                    str = string.Empty;
                    break;
                case 4:
                    str = "攻撃力\u3000  -\n攻撃範囲  D\n\n敵からの獲得金\nを増やす状態に\nします。";
                    break;
                case 5:
                    str = "攻撃力\u3000  -\n攻撃範囲  D\n\n敵を一定のダメ\nージを受ける炎\n上状態にします。";
                    break;
                case 6:
                    str = "攻撃力\u3000  E\n攻撃範囲  A\n\n広い範囲を攻撃\nします。";
                    break;
                case 7:
                    str = string.Empty;
                    break;
                case 8:
                    str = "攻撃力\u3000  B\n攻撃範囲  C\n\n範囲の中の敵を\n同時攻撃します。";
                    break;
                case 9:
                    str = "攻撃力\u3000  D\n攻撃範囲  C\n\n直線上の敵を\n攻撃します。";
                    break;
                case 10:
                    str = "攻撃力\u3000  S\n攻撃範囲  E\n\n近距離に高威力\nの攻撃をします。";
                    break;
                case 11:
                    str = string.Empty;
                    break;
                case 12:
                    str = "攻撃力\u3000  E\n攻撃範囲  B\n\n敵が遅くなる\n感電状態にする\n攻撃をします。";
                    break;
                default:
                    str = string.Empty;
                    break;




            }
        }
        else
        {
            switch (num)
            {
                case 1:
                    // These carry the same grades as the matching Japanese cards but are padded
                    // with ASCII spaces, with line breaks placed by hand to fit.
                    str = "ATK    -\nRNG   D\n\ndamage in \nproportion to \nthe hp.";
                    break;
                case 2:
                    str = "ATK    A\nRNG   D\n\nThat attacks\nmore than one\nenemy.";
                    break;
                case 3:
                    str = string.Empty;
                    break;
                case 4:
                    str = "ATK    -\nRNG   D\n\nIncrease the\nwinnings from\nthe enemy";
                    break;
                case 5:
                    str = "ATK    -\nRNG   D\n\nkeep giving fixa\ntion damage.\nstate of flame.";
                    break;
                case 6:
                    str = "ATK    E\nRNG   A\n\nAttack a wide \nrange .";
                    break;
                case 7:
                    str = string.Empty;
                    break;
                case 8:
                    str = "ATK    B\nRNG   C\n\nThat attacks an\narea at the same\ntime.";
                    break;
                case 9:
                    str = "ATK    D\nRNG   C\n\nattacks an\nenemy in \nalignment.";
                    break;
                case 10:
                    str = "ATK    S\nRNG   E\n\nattacks high \npower in short\ndistance.";
                    break;
                case 11:
                    str = string.Empty;
                    break;
                case 12:
                    str = "ATK    E\nRNG   B\n\nslow down the\nenemy.state \nof Shock.";
                    break;
                default:
                    str = string.Empty;
                    break;
            }
        }
        // Every case, including default, assigns a non-null string, so the method never returns
        // null.
        return str;
    }


}
