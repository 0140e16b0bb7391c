using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Finds its Button and the label Text once, at start.
/// </summary>
public class ButtonColorNormal : MonoBehaviour {
    Button button;
    Text text;
    // Use this for initialization
    void Start () {
        button = GetComponent<Button>();
        // The label must be on the first child, or this throws.
        text= transform.GetChild(0).GetComponent<Text>();
    }
    // Update is called once per frame
    void Update () {
	
	}
}
