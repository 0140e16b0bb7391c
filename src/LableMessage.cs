/*
 * Types the message into the attached Text one character at a time, waiting 0.06 s of real time
 * after each character, so typing continues while timeScale is 0. For id "2" and "3", particular
 * characters in the message switch on images from imTwo or imThree in a fixed order, tracked by
 * the counter i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LableMessage : MonoBehaviour {
    Text myLable;
    public string message;
    public string id;
    int i;
    public GameObject[] imTwo;
    public GameObject[] imThree;


    void Start()
    {
        myLable = this.GetComponent<Text>();
        StartCoroutine(typeMyMessage(message));
    }

    IEnumerator typeMyMessage(string _message)
    {
        myLable.text = string.Empty;
        foreach (char _lable in _message)
        {
            myLable.text += _lable;
            if(id=="2")
            {
                // For id "2", the first marker character shows imTwo[0]; the second marker then
                // shows imTwo[1]; the next first marker shows imTwo[2]. Once i reaches 3, further
                // matches change nothing.
                if(_lable == '\u5668')
                {
                    if(i==0)
                    {
                        imTwo[0].SetActive(true);
                        i++;
                    }else if(i==2)
                    {
                        imTwo[2].SetActive(true);
                        i++;
                    }
                }
                else if (_lable == '\u6309' && i == 1)
                {
                    imTwo[1].SetActive(true);
                    i++;
                }
            }
            if (id == "3")
            {
                if (_lable == '\u5668')
                {
                    if (i == 0)
                    {
                        imThree[0].SetActive(true);
                        imThree[1].SetActive(true);
                        i++;
                    }
                    else if (i == 1)
                    {
                        imThree[2].SetActive(true);
                        i++;
                    }
                }
            }

            yield return new WaitForSecondsRealtime(0.06f);
        }
    }

}
