/*
 * Reveals each story entry in txt one character at a time, holding each finished entry for a
 * second before clearing it; afterwards it sets GameManager.Level_Complete if WinTrigger is set
 * and activates Fade_Obj when assigned.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AutoType : MonoBehaviour
{
    public GameObject Fade_Obj;
    public Text txt;
    public string[] story;
    public bool WinTrigger;

    // Use this for initialization
    void Start()
    {
        txt.text = string.Empty;
        StartCoroutine("PlayText");
    }

    IEnumerator PlayText()
    {
        for (int i = 0; i < story.Length; i++)
        {
            foreach (char letter in story[i])
            {
                txt.text += letter;
                // At 0.03 s per character, a 100-character entry takes about 3 s to appear.
                yield return new WaitForSeconds(.03f);
            }

            yield return new WaitForSeconds(1);
            txt.text = string.Empty;
        }

        if (WinTrigger)
        {
            GameManager.Level_Complete = true;
        }
        if (Fade_Obj != null)
        {
            Fade_Obj.SetActive(true);
        }
    }
}
