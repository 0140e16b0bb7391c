/*
 * Runs the gun store screen. Start seeds missing ownership keys in PlayerPrefs, opens the GunStore
 * submenu and binds each Purchaseables entry's labels and button listeners, and Update fades the
 * chosen submenu in. A cash purchase takes two calls in order: buyFromLocal stores the pending
 * price and gun index and shows the confirmation panel, then OnStoreThreeYesClick or
 * OnStoreThreeNoClick settles it. Ownership, unlock and equipped-weapon state live in PlayerPrefs
 * ("TotalCash", each entry's playerPreName, "fpsGuns" + id, "firsstWeapon") and
 * UpdateStatOnEnableBtn turns them into Buy, Use or Using buttons. OnPurchasedInapp writes the
 * same ownership keys from a store product ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One gun entry set up in the Inspector. ProductID picks the confirmation sprite, label and index
/// in buyFromLocal, playerPreName is the PlayerPrefs ownership key read by UpdateStatOnEnableBtn,
/// and rootName builds the Content path passed to ResetUI.
/// </summary>
[Serializable]
public class Purchaseables
{
	/// <summary>
	/// Matched by UpdateBtnEnable and OnUseBtnClick and used in the "fpsGuns" + id key. The index
	/// values 1 to 5 chosen in buyFromLocal must equal these ids for a purchase to reach the right
	/// entry.
	/// </summary>
	public int id = 1;
	public string name = "HK MP5";
	public string details = "Powerfull gun with high accuracy & damage";
	public string ProductID = "mp5";
	public string rootName;
	public string playerPreName;
	public int LocalValue;
	
	public Text nameTxt;
	public Text detaiksTxt;
	public Text localPriceTxt;
	public Text inappPriceTxt;
	
	public Button buyLocalBtn;
	public Button useBtn;
	public Button useingBtn;
	
}


[Serializable]
public class PurButton
{
	public Button[] enableBtn;
}

[Serializable]
public class CashPack
{
	public string name = "Basic Bundle";
	public string details = "You will get 1000 Cash";
	public string ProductID = "cp_1";
	
	public Text nameTxt;
	public Text detaiksTxt;
	public Text inappPriceTxt;
	
	public Button buyInappBtn;
}

public class StoreUIManager : MonoBehaviour {
	
	
	
	/// <summary>
	/// Matched by GameObject name in OpenSubmenu. Each entry that does not match is deactivated,
	/// set to alpha 0 and stops blocking raycasts.
	/// </summary>
	public CanvasGroup[] Submenues;

	private CanvasGroup CurrentMenuCG;

	/// <summary>
	/// Set by OpenSubmenu and cleared by Update once CurrentMenuCG reaches alpha 1.
	/// </summary>
	private bool canShowMenu = false;
	
	public GameObject storePanle;
	
	/// <summary>
	/// Counts how often Categories has been opened, so that only the first opening skips the
	/// UIType.Store change.
	/// </summary>
	private int categoriesOpened = 0;
	
	public string currentSubmenu = "Categories";

	public Text TotalPlayerCashTxt;
	
	public Purchaseables[] totalPurchaseables;

	public CashPack[] totalCashPacks;
	
	public Sprite[] gunSprite;
	
	public Text NoTest;
	
	public Image gunIm;
	
	public Text gunLable;
	
	public GameObject storeThreePanle;
	
	/// <summary>
	/// index and price hold the pending purchase between buyFromLocal and OnStoreThreeYesClick, so
	/// the confirm handler must follow a buy call.
	/// </summary>
	private int index = 0;
	
	private int price = 0;

	//Event handler for Lifecycle
	void Awake() {

	}
	
	/// <summary>
	/// Activates the submenu whose name equals Name, records it as current and starts the fade in
	/// Update. The shown menu's alpha is not reset here, so the fade continues from its current
	/// value. If no name matches, every submenu is hidden.
	/// </summary>
	public void OpenSubmenu (string  Name) {
		foreach (var  submenu in Submenues) {
			if (submenu.gameObject.name == Name) {
				submenu.gameObject.SetActive (true);
				currentSubmenu = Name;
				CurrentMenuCG = submenu;
				canShowMenu = true;
				
				if(Name.Equals("GunStore")){
					GameUIManager.Instance.ChangeCurrentUIType(UIType.StoreTwo);
				}else if(Name.Equals("Categories")){
					// The first Categories opening leaves the UI type unchanged, and each later
					// one switches it to UIType.Store.
					if(categoriesOpened != 0){
						GameUIManager.Instance.ChangeCurrentUIType(UIType.Store);
					}
					categoriesOpened++;
				}
			}
			else {
				submenu.gameObject.SetActive (false);
				submenu.alpha = 0;
				submenu.blocksRaycasts = false;
			}
		}
	}
	
	void Update ()
	{
		if (canShowMenu) {
			// MoveTowards at 8 per second takes alpha from 0 to 1 in about 0.125 s and lands
			// exactly on 1, so the equality test ends the fade. Input is enabled only after the
			// fade finishes.
			if (CurrentMenuCG.alpha != 1) {
				CurrentMenuCG.alpha = Mathf.MoveTowards (CurrentMenuCG.alpha, 1, Time.deltaTime * 8);
			} else {
				CurrentMenuCG.interactable = true;
				CurrentMenuCG.blocksRaycasts = true;
				canShowMenu = false;
			}
		}
	}

	void Start(){
		
		// Only in the MainMenu scene is the cash label filled and each missing ownership key
		// created as 0. Keys that already exist are left as they are.
		if(SceneManager.GetActiveScene().name.Equals("MainMenu")){
			TotalPlayerCashTxt.text = PlayerPrefs.GetInt("TotalCash").ToString();
			
			if(!PlayerPrefs.HasKey("MP5")){
				PlayerPrefs.SetInt("MP5" , 0);
				
			}
			
			if(!PlayerPrefs.HasKey("Shotgun")){
				PlayerPrefs.SetInt("Shotgun" , 0);
				
			}
			
			if(!PlayerPrefs.HasKey("M4Rifle")){
				PlayerPrefs.SetInt("M4Rifle" , 0);
				
			}
			
			if(!PlayerPrefs.HasKey("AK47")){
				PlayerPrefs.SetInt("AK47" , 0);
				Debug.Log("1");
				
			}
			
			if(!PlayerPrefs.HasKey("SniperRifle")){
				PlayerPrefs.SetInt("SniperRifle" , 0);
				
			}
			
			if(!PlayerPrefs.HasKey("Grenades")){
				PlayerPrefs.SetInt("Grenades" , 0);
				
			}
			
			if(!PlayerPrefs.HasKey("UnlockAllGuns")){
				PlayerPrefs.SetInt("UnlockAllGuns" , 0);
				
			}
		}
		
		// GunStore opens first, then labels and listeners, cash and button states.
		// UpdateStatOnEnableBtn reads the keys seeded above.
		OpenSubmenu("GunStore");
		UpdateUISettings();
		UpdateCash();
		UpdateStatOnEnableBtn();
	}
	
	private void UpdateUISettings(){
		for(int i = 0 ; i < totalPurchaseables.Length ; i++){
			totalPurchaseables[i].nameTxt.text = totalPurchaseables[i].name;
			totalPurchaseables[i].detaiksTxt.text = totalPurchaseables[i].details;
			totalPurchaseables[i].localPriceTxt.text = totalPurchaseables[i].LocalValue.ToString();
			
			// Copied into locals so that each lambda captures this entry's values rather than the
			// shared loop variable i.
			int localPrice = totalPurchaseables[i].LocalValue;
			string nameOfItem = totalPurchaseables[i].ProductID;
			// Listeners are cleared first so that calling this again does not stack duplicate
			// handlers.
			totalPurchaseables[i].buyLocalBtn.onClick.RemoveAllListeners();
			totalPurchaseables[i].buyLocalBtn.onClick.AddListener(() => buyFromLocal(localPrice , nameOfItem));
			
			// Only the first five entries get a Use handler, matching the five-entry loops in
			// UpdateStatOnEnableBtn and OnUseBtnClick.
			if(i < 5){
				int id = totalPurchaseables[i].id;
				totalPurchaseables[i].useBtn.onClick.RemoveAllListeners();
				totalPurchaseables[i].useBtn.onClick.AddListener(() => OnUseBtnClick(id));
			}
		}
	}
	
	private void UpdateCash(){
		TotalPlayerCashTxt.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}

	/// <summary>
	/// Adds value to the stored TotalCash and refreshes the label. Spending passes a negative
	/// value: 500 cash with UpdateCash(-200) leaves 300.
	/// </summary>
	public void UpdateCash(int value){
		PlayerPrefs.SetInt("TotalCash" , PlayerPrefs.GetInt("TotalCash") + value);
		TotalPlayerCashTxt.text = PlayerPrefs.GetInt("TotalCash").ToString();
	}
	
	/// <summary>
	/// Records the price and maps the ProductID to an index and to the sprite and label shown on
	/// the confirmation panel, then swaps the store panel for that panel. Sprite slots run 0 MP5, 1
	/// shotgun, 2 M4, 3 AK47, 4 sniper, while index follows the entry ids. An unrecognised
	/// ProductID keeps the index and gun from the previous call.
	/// </summary>
	public void buyFromLocal(int value , string nameOfItem){
		
		price = value;
		
		for(int i = 0 ; i < totalPurchaseables.Length ; i++){
			if(nameOfItem.Equals("mp5")){
				index = 1;
				gunLable.text = "MP5";
				gunIm.sprite = gunSprite[0];
			}else if(nameOfItem.Equals("ak47")){
				index = 4;
				gunLable.text = "AK47";
				gunIm.sprite = gunSprite[3];
			}else if(nameOfItem.Equals("shotgun")){
				index = 2;
				gunLable.text = "S686";
				gunIm.sprite = gunSprite[1];
			}else if(nameOfItem.Equals("m4rifle")){
				index = 3;
				gunLable.text = "M4A1";
				gunIm.sprite = gunSprite[2];
			}else if(nameOfItem.Equals("sniperrifle")){
				index = 5;
				gunLable.text = "AWM";
				gunIm.sprite = gunSprite[4];
			}
		}
		
		
		
		storePanle.SetActive(false);
		storeThreePanle.SetActive(true);
		
		GameUIManager.Instance.ChangeCurrentUIType(UIType.StoreThree);
	}
	
	/// <summary>
	/// Spends only when TotalCash is at least price. With 250 cash and a price of 300, the warning
	/// blinks and nothing else changes. On success the matching ownership key is set, the panels
	/// are swapped back, the entry's buttons are updated and then the price is subtracted.
	/// </summary>
	public void OnStoreThreeYesClick(){
		if(PlayerPrefs.GetInt("TotalCash") >= price){
			
			if(index == 1){
				PlayerPrefs.SetInt("MP5" , 1);
				storeThreePanle.SetActive(false);
		    	storePanle.SetActive(true);
				UpdateBtnEnable(1);
			}else if(index == 2){
				PlayerPrefs.SetInt("Shotgun" , 1);
				storeThreePanle.SetActive(false);
		    	storePanle.SetActive(true);
				UpdateBtnEnable(2);
			}else if(index == 3){
				PlayerPrefs.SetInt("M4Rifle" , 1);
				storeThreePanle.SetActive(false);
		    	storePanle.SetActive(true);
				UpdateBtnEnable(3);
			}else if(index == 4){
				PlayerPrefs.SetInt("AK47" , 1);
				storeThreePanle.SetActive(false);
		    	storePanle.SetActive(true);
				UpdateBtnEnable(4);
			}else if(index == 5){
				PlayerPrefs.SetInt("SniperRifle" , 1);
				storeThreePanle.SetActive(false);
		    	storePanle.SetActive(true);
				UpdateBtnEnable(5);
			}
			
			UpdateCash(price * -1);
			
			
		}else{
			StartCoroutine(BlinkNoCashWarning());
		}
	}

	/// <summary>
	/// Shows NoTest twice over 0.8 s (0.3 s on, 0.2 s off, 0.3 s on) and leaves it hidden.
	/// </summary>
	private IEnumerator BlinkNoCashWarning(){
		NoTest.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.3f);

		NoTest.gameObject.SetActive(false);

		yield return new WaitForSeconds(0.2f);

		NoTest.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);

		NoTest.gameObject.SetActive(false);
	}

	public void OnStoreThreeNoClick(){
		storeThreePanle.SetActive(false);
    	storePanle.SetActive(true);

		// Cancelling returns UI focus to the GunStore Next element under UIType.StoreTwo without
		// spending anything.
		GameUIManager.Instance.ResetUI(GameUIManager.Instance.storePanle , "GunStore/Next" , UIType.StoreTwo);
	}
	
	/// <summary>
	/// Gives each of the first five entries one of three states: Using when it is owned, unlocked
	/// through "fpsGuns" + (i + 1) and equal to "firsstWeapon"; Use when it is owned and unlocked;
	/// Buy otherwise. For example, i = 2 with ownership, fpsGuns3 = 1 and firsstWeapon = 3 shows
	/// Using. Keys follow array position i + 1, so the entries are assumed to be ordered by id.
	/// </summary>
	private void UpdateStatOnEnableBtn(){
		for(int i = 0 ; i < 5 ; i++){
			if(PlayerPrefs.GetInt(totalPurchaseables[i].playerPreName).Equals(1)){
				
				if(PlayerPrefs.GetInt("fpsGuns" + (i + 1)).Equals(1) && PlayerPrefs.GetInt("firsstWeapon") == i + 1){
					totalPurchaseables[i].buyLocalBtn.gameObject.SetActive(false);
					totalPurchaseables[i].useBtn.gameObject.SetActive(false);
					totalPurchaseables[i].useingBtn.gameObject.SetActive(true);
				}else if(PlayerPrefs.GetInt("fpsGuns" + (i + 1)).Equals(1)){
					totalPurchaseables[i].buyLocalBtn.gameObject.SetActive(false);
					totalPurchaseables[i].useBtn.gameObject.SetActive(true);
					totalPurchaseables[i].useingBtn.gameObject.SetActive(false);
				}else{
					totalPurchaseables[i].buyLocalBtn.gameObject.SetActive(true);
					totalPurchaseables[i].useBtn.gameObject.SetActive(false);
					totalPurchaseables[i].useingBtn.gameObject.SetActive(false);
				}
				
			}else{
				totalPurchaseables[i].buyLocalBtn.gameObject.SetActive(true);
				totalPurchaseables[i].useBtn.gameObject.SetActive(false);
				totalPurchaseables[i].useingBtn.gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Sets the "fpsGuns" unlock key for _id, swaps Buy for Use on each entry with that id and
	/// moves UI focus to that entry's Use_Btn under rootName.
	/// </summary>
	private void UpdateBtnEnable(int _id){
		for(int i = 0 ; i < totalPurchaseables.Length ; i++){
			if(totalPurchaseables[i].id == _id){
				
				PlayerPrefs.SetInt("fpsGuns" + _id , 1);
				totalPurchaseables[i].buyLocalBtn.gameObject.SetActive(false);
				totalPurchaseables[i].useBtn.gameObject.SetActive(true);
				GameUIManager.Instance.ResetUI(GameUIManager.Instance.storePanle , "GunStore/Content/" + totalPurchaseables[i].rootName + "/Use_Btn" , UIType.Store);
			}
		}
	}
	
	/// <summary>
	/// Stores _id as the equipped weapon. UpdateStatOnEnableBtn then recomputes all five entries,
	/// so the previously equipped gun goes back to Use.
	/// </summary>
	private void OnUseBtnClick(int _id){
		for(int i = 0 ; i < 5 ; i++){
			if(totalPurchaseables[i].id == _id){
				PlayerPrefs.SetInt("firsstWeapon" , _id);
				totalPurchaseables[i].useBtn.gameObject.SetActive(false);
				totalPurchaseables[i].useingBtn.gameObject.SetActive(true);
				GameUIManager.Instance.ResetUI(GameUIManager.Instance.storePanle , "GunStore/Content/" + totalPurchaseables[i].rootName + "/Useing_Btn" , UIType.Store);
				UpdateStatOnEnableBtn();
			}
		}
	}
	
	/// <summary>
	/// Sets the ownership key for a product ID when _result is true. Failed results and unknown IDs
	/// change nothing. It writes no fpsGuns key and does not refresh any buttons.
	/// </summary>
	public void OnPurchasedInapp(bool _result , string pId){
		if(_result){
			if(pId.Equals("mp5")){
				PlayerPrefs.SetInt("MP5" , 1);
			}else if(pId.Equals("ak47")){
				PlayerPrefs.SetInt("AK47" , 1);
			}else if(pId.Equals("shotgun")){
				PlayerPrefs.SetInt("Shotgun" , 1);
			}else if(pId.Equals("m4rifle")){
				PlayerPrefs.SetInt("M4Rifle" , 1);
			}else if(pId.Equals("sniperrifle")){
				PlayerPrefs.SetInt("SniperRifle" , 1);
			}else if(pId.Equals("grenades")){
				PlayerPrefs.SetInt("Grenades" , 1);
			}else if(pId.Equals("unlock_guns")){
				PlayerPrefs.SetInt("UnlockAllGuns" , 1);
			}
		}
	}
	
}
