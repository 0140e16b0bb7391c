/*
 * Shows the player's current weapon on the HUD and hands out weapons. Update copies clip, reserve
 * ammo and weapon icon from PlayerWeapons every frame. setWeapon gives a level-specific weapon one
 * second later. Three seconds after Start, guns bought in the store are granted too.
 */
using UnityEngine;
using UnityEngine.UI;
public class GunDataManager : MonoBehaviour
{
	bool bulletfailed;
	public GameObject[] enemies1;
	public  GameObject uicanvas;
	public  Image GunImage;
	public  Text GunBullets,grenadesTxt;
	public GameObject GrenadeBtnObj;
	public int CurrentGunIndex;
	public Sprite[] GunIcons;
	PlayerWeapons Weapons;
	int totalBullets, clipBullet, totalGrenades;
	public bool hasEnabled;
	public GameObject VideoBtn;
	int weaponID, bullets;
	private int CounterBullet = 3;
     public void gui()
    {
		uicanvas.SetActive(true);
		for (int i = 0; i < enemies1.Length; i++)
		{
			enemies1[i].SetActive(true);
		}
		GameUIManager.Instance.currentUI = UIType.Empty;
	}
	void Start()
	{
		Weapons = FindObjectOfType<PlayerWeapons>();
        CounterBullet = 1;
        VideoBtn.SetActive(false);
        Invoke("updateWeaponPurchases", 3.0F);
    }
	private void Update()
	{
		if (bulletfailed)
		{
			VideoBtn.SetActive(true);
		}
		else
		{
			VideoBtn.SetActive(false);
		}
		if (Weapons != null)
		{
			clipBullet = Weapons.CurrentWeaponBehaviorComponent.bulletsLeft;
			// The text is built before totalBullets is refreshed, so a change in reserve ammo
			// appears one frame later.
			GunBullets.text = "子弹：" + clipBullet.ToString() + "/" + totalBullets.ToString();

			if (Weapons.CurrentWeaponBehaviorComponent.ammo != totalBullets)
			{
				totalBullets = Weapons.CurrentWeaponBehaviorComponent.ammo;
			}

			if (CurrentGunIndex != Weapons.currentWeapon)
			{
				CurrentGunIndex = Weapons.currentWeapon;
				// GunIcons is indexed by the weapon's slot, so it needs an entry for every slot
				// used.
				GunImage.overrideSprite = GunIcons[CurrentGunIndex];
			}

		}

	}

	public void setWeapon(int wID, int b)
	{
		Debug.LogError("sssssad;;;;;DKK");
		weaponID = wID; bullets = b;
		print(weaponID + "   " + b);
		// setWeapon may run from GameplayController.Awake, before this component's Start has found
		// PlayerWeapons.
		if (Weapons == null)
		{
			Weapons = FindObjectOfType<PlayerWeapons>();
		}

		Invoke("setWwaponobj", 1);
	}

	void setWwaponobj()
	{
		Weapons.weaponOrder[weaponID].GetComponent<WeaponBehavior>().haveWeapon = true;
		// This also stops a SelectWeapon coroutine started here by updateWeaponPurchases, leaving
		// the level weapon in hand.
		StopAllCoroutines();
		StartCoroutine(Weapons.SelectWeapon(weaponID, false, false));
		// The weapon starts with an empty clip, and the reserve holds the level's bullet count.
		Weapons.weaponOrder[weaponID].GetComponent<WeaponBehavior>().bulletsLeft = 0;
		Weapons.weaponOrder[weaponID].GetComponent<WeaponBehavior>().ammo = bullets;
		CancelInvoke("setWeaponobj");
	}

	/// <summary>
	/// Gives the guns bought in the store and takes the chosen one in hand, unless setWeapon handed
	/// out the level's own weapon.
	/// </summary>
	private void updateWeaponPurchases()
	{
		for (int id = 1; id <= 5; id++)
		{
			// Keys fpsGuns1 to fpsGuns5 hold 1 for a bought gun.
			if (PlayerPrefs.GetInt("fpsGuns" + id) == 1)
			{
				Weapons.weaponOrder[id].GetComponent<WeaponBehavior>().haveWeapon = true;
			}
		}
		if (PlayerPrefs.GetInt("firsstWeapon") > 0 && weaponID == 0)
		{
			StartCoroutine(Weapons.SelectWeapon(PlayerPrefs.GetInt("firsstWeapon"), false, false));
		}
	}

}
