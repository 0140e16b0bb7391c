/*
 * Pause panel. Each time it opens, it sets the Paused game state, shows the saved cash and loads
 * the aim sensitivity into the slider, defaulting to 3 on first use. Moving the slider saves the
 * new value and applies it to the mouse look immediately.
 */
using UnityEngine;
using UnityEngine.UI;
using lansaLor;

public class LevelPause : MonoBehaviour
{
    public SmoothMouseLook mouseLook;
    public Slider SenSlider;
    public Text senTxt;
    public float currentSen;
    public Text cashLable;
    private void Start()
    {
        cashLable.text = PlayerPrefs.GetInt("TotalCash").ToString();
    }
    void OnEnable()
    {
        // The mouse look is found again on every enable, so updateSliderValue needs the panel to
        // have been enabled at least once.
        mouseLook = FindObjectOfType<SmoothMouseLook>();
        if (!PlayerPrefs.HasKey("SensAim"))
        {
            PlayerPrefs.SetFloat("SensAim", 3);
        }
        currentSen = PlayerPrefs.GetFloat("SensAim");
        SenSlider.value = currentSen;
        senTxt.text = currentSen.ToString("0.0");
        cashLable.text = PlayerPrefs.GetInt("TotalCash").ToString();
        GameManager.instance.gameState = GameState.Paused;
    }

    public void updateSliderValue(float value)
    {
        PlayerPrefs.SetFloat("SensAim", value);
        currentSen = PlayerPrefs.GetFloat("SensAim");
        senTxt.text = currentSen.ToString("0.0");
        mouseLook.setSens(currentSen);
    }
}
