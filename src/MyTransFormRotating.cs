using UnityEngine;

/// <summary>
/// Turns two transforms around the world up axis from the horizontal axis, and levels their pitch
/// and roll while isDea is set.
/// </summary>
public class MyTransFormRotating : MonoBehaviour {

    public Transform myTransFrom1;
    public Transform myTransFrom2;
    float mtY;

	// Use this for initialization
	void Awake () {
        
    }
	void Start () {
        
    }

    // Update is called once per frame
    void Update () {
        if (AuxiliaryTargeting.Instance.isDea && !AuxiliaryTargeting.Instance.isLookAt)
        {
            LevelPitchAndRoll();
            return;
        }
		// Turning happens only when not locked on, time is running and no menu screen is open.
		if (!AuxiliaryTargeting.Instance.isLookAt && Time.timeScale > 0&& GameUIManager.Instance.currentUI.Equals(UIType.Empty))
		{
			float inputx = Input.GetAxis("Horizontal");
			// 70 degrees per second at full stick deflection.
			myTransFrom1.Rotate(Vector3.up * inputx * Time.deltaTime * 70);
	        myTransFrom2.Rotate(Vector3.up * inputx * Time.deltaTime * 70);
		}
			
    }

    /// <summary>
    /// Each call moves x 80% of the way toward 0, by the shorter way round, and sets z to 0; isDea
    /// is cleared only once both x angles are exactly 0.
    /// </summary>
    public void LevelPitchAndRoll()
    {
        myTransFrom1.eulerAngles = new Vector3(Mathf.LerpAngle(myTransFrom1.eulerAngles.x, 0,0.8f), myTransFrom1.eulerAngles.y, 0);
        myTransFrom2.eulerAngles = new Vector3(Mathf.LerpAngle(myTransFrom2.eulerAngles.x, 0, 0.8f), myTransFrom2.eulerAngles.y, 0);
        if (myTransFrom1.eulerAngles == new Vector3(0,myTransFrom1.eulerAngles.y,0))
        {
            if (myTransFrom2.eulerAngles == new Vector3(0, myTransFrom2.eulerAngles.y, 0))
            {
                AuxiliaryTargeting.Instance.isDea = false;
            }
        }
    }
}
