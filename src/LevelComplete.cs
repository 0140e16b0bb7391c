/*
 * Fills the win panel each time it is enabled. It shows the level's reward from mission 0 and the
 * saved cash total, which LevelCompleted has already raised by that reward.
 */
using UnityEngine;
using UnityEngine.UI;
using lansaLor;
public class LevelComplete : MonoBehaviour
{
	public Text CashReward;
    public Text cashLable;
    private void Start()
    {
        cashLable.text = PlayerPrefs.GetInt("TotalCash").ToString();
    }
    private void OnEnable()
	{
		CashReward.text = GameData.Instance.getSelectedLevel(0, PlayerPrefs.GetInt("SelectedLevel")).getReward().ToString();
        cashLable.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}
}
