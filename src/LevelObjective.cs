/*
 * Fills the objective and reward texts. On each enable, the close button is rewired to hide the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelObjective : MonoBehaviour
{
    public GameObject _panel;
    public Text _objectiveTxt, _rewardTxt;
    public Button CloseBtn;

    public void setObjectivePanel(string obj, string reward, int levelNo)
    {
        _objectiveTxt.text = obj;
        _rewardTxt.text = reward;
    }

    void OnEnable()
    {
        // Clearing first keeps repeated enables from stacking handlers, which would close the
        // panel several times per click.
        CloseBtn.onClick.RemoveAllListeners();
        CloseBtn.onClick.AddListener(() =>
        {
            ClosingPanel();
        });
    }

    void ClosingPanel()
    {
        this.gameObject.SetActive(false);
    }

}
