// Stand-in for the first-person kit's mouse look, written from its callers: the "Mouse X" axis turns
// the player by the sensitivity while time runs.
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
	public float sensitivity = 3f;

	public void setSens(float sens)
	{
		sensitivity = sens;
	}

	void Update()
	{
		if (Time.timeScale > 0)
			transform.Rotate(Vector3.up * Input.GetAxis("Mouse X") * sensitivity);
	}
}
