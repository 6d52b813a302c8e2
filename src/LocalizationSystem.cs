/*
 * On start, sets the text of this object's UI Text component from the Num field and the system
 * language. Case 1 uses the two multiline Inspector strings, and cases 2 and 3 use fixed strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationSystem : MonoBehaviour {
    public int Num = 0;
    [Multiline]
    public string japanSentence1;
    [Multiline]
    public string sentence2;

	// Use this for initialization
	void Start ()
    {
        
        //システムの言語名をstrに代入
        string str = Application.systemLanguage.ToString();
        
        //このオブジェクトのテキストを変更する
        Text text = transform.GetComponent<Text>();

        //言語によってテキスト変更
        if (Num == 1)
        {
            // Compares the enum's name, so any language other than Japanese gets the second
            // string.
            if (str == "Japanese")
            {
                text.text = japanSentence1;
            }
            else
            {
                text.text = sentence2;
            }
        }

        else if(Num == 0)
        {
            // Case 0 clears the text whatever the language, and a Num outside 0 to 3 leaves the
            // existing text untouched.
            if (str == "Japanese")
            {
                text.text = string.Empty;

            }
            else
            {
                text.text = string.Empty;
            }
        }

        else if (Num == 2)
        {
            if (str == "Japanese")
            {
                text.text = "コインが足りません";
            }
            else
            {
                text.text = "I don't have enough coins.";
            }
        }

        else if (Num == 3)
        {
            if (str == "Japanese")
            {
                text.text = "召喚コスト";
            }
            else
            {
                text.text = "The cost of summons";
            }
        }
    }
}
