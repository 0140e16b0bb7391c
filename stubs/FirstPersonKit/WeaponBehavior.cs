// Stand-in for the first-person kit's weapon, written from its callers: the gun in hand fires once per
// press of OK while time runs, and refills an empty clip from its ammo.
using System;
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
	public int bulletsLeft, ammo, bulletsPerClip = 12;
	public float damage = 34f, range = 100f;

	void Update()
	{
		if (bulletsLeft == 0 && ammo > 0)
		{
			bulletsLeft = Math.Min(bulletsPerClip, ammo);
			ammo -= bulletsLeft;
		}
		if (Time.timeScale <= 0 || bulletsLeft <= 0 || !Input.GetKeyDown((KeyCode)10) && !Input.GetKeyDown(KeyCode.JoystickButton0))
			return;
		bulletsLeft--;
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, range) && hit.collider.GetComponent<Damage>() != null)
			hit.collider.GetComponent<Damage>().ApplyDamage(damage, transform.forward);
	}
}
