// Stand-in for the first-person kit's weapon holder, written from its callers: selects one weapon the
// player has, the first one at Start.
using System.Collections;
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
	public int currentWeapon;
	public WeaponBehavior CurrentWeaponBehaviorComponent;

	void Start()
	{
		StartCoroutine(SelectWeapon(0, false, false));
	}

	/// <summary>A weapon the player has becomes the only active one and the current one.</summary>
	public IEnumerator SelectWeapon(int index, bool quick, bool silent)
	{
		if (!weaponOrder[index].GetComponent<WeaponBehavior>().haveWeapon)
			yield break;
		for (int i = 0; i < weaponOrder.Length; i++)
			weaponOrder[i].SetActive(i == index);
		currentWeapon = index;
		CurrentWeaponBehaviorComponent = weaponOrder[index].GetComponent<WeaponBehavior>();
	}
}
