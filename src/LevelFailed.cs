/*
 * Shows the saved cash total on start and every time the fail panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour
{
    public Text cashLable;
    private void Start()
    {
        cashLable.text = PlayerPrefs.GetInt("TotalCash").ToString();
    }
    void OnEnable()
    {
        cashLable.text = PlayerPrefs.GetInt("TotalCash").ToString();

    }
}
