// Stand-in for the first-person kit's movement input, written from its callers: while the joystick is
// enabled, the Vertical axis moves the player forward and back.
using UnityEngine;

public class InputControl : MonoBehaviour
{
	public float walkSpeed = 4f;
	bool joystick = true;

	public void enableJoystick(bool enable)
	{
		joystick = enable;
	}

	void Update()
	{
		if (joystick)
			transform.position = transform.position + transform.forward * Input.GetAxis("Vertical") * walkSpeed * Time.deltaTime;
	}
}
