/*
 * Implements a single shared window for buying a locked team or stadium. WindowManager calls Init
 * to publish the static instance, and OpenFor does nothing before that. Show sets the price from
 * the type and switches between the yes/no buttons and the not-enough-currency notice.
 * CheckCurrency repeats that test whenever Global raises a currency change.
 */
using UnityEngine;

public class UnlockWindow : MonoBehaviour {
	
	public TextMesh typeTM;
	public TextMesh currencyTM;
	public TextMesh priceTM;
	
	/// <summary>
	/// Set only in Show, so CheckCurrency compares against the price of the last opened item.
	/// </summary>
	private int currentPrice;
	
	public GameObject yesno;
	public GameObject notEnoughCurrency;
	
	private int unlockType; //0 flag, 1 stadium
	private int itemNum;
	
	public static UnlockWindow instance;
	
	public void Init () {
		instance = this;
	}
	
	private void Awake () {
		Global.CurrencyChangedEvent += CheckCurrency;
	}
	
	private void OnDestroy () {
		Global.CurrencyChangedEvent -= CheckCurrency;
	}
	
	public static void OpenFor (int unlockType, int itemNum) {
		// Before Init has run, instance is null and the request is silently dropped.
		if(instance != null) instance.Show(unlockType, itemNum);
	}
	
	public void Show (int unlockType, int itemNum) {
		gameObject.SetActive(true);
		
		this.unlockType = unlockType;
		this.itemNum = itemNum;
		// Type 0 is a team at 200 and any other value is a stadium at 1000. For example,
		// OpenFor(1, 2) shows a stadium priced 1000.
		if(unlockType == 0) {
			typeTM.text = "team";
			currentPrice = 200;
		} else {
			typeTM.text = "stadium";
			currentPrice = 1000;
		}
		
		priceTM.text = currentPrice.ToString();
		
		// Exactly the price is enough: 200 currency shows yes/no for a team, 199 shows the notice.
		if(Global.Currency >= currentPrice) {
			yesno.SetActive(true);
			notEnoughCurrency.SetActive(false);
		} else {
			yesno.SetActive(false);
			notEnoughCurrency.SetActive(true);
		}
	}
	
	public void CheckCurrency() {
		if(Global.Currency >= currentPrice) {
			yesno.SetActive(true);
			notEnoughCurrency.SetActive(false);
		} else {
			yesno.SetActive(false);
			notEnoughCurrency.SetActive(true);
		}
	}
	
	/// <summary>
	/// Unlocks the stored item for the stored type, grants the matching achievement, then closes
	/// the window.
	/// </summary>
	public void UnlockAction() {
		if(unlockType == 0) {
			Unlockables.UnlockTeam(itemNum);
			AchievementsController.UnlockAchievement(TypeOfAchievement.Other, "Suit up!");
		}
		else {
			AchievementsController.UnlockAchievement(TypeOfAchievement.Other, "New is better");
			Unlockables.UnlockStadium(itemNum);
		}
		
		gameObject.SetActive(false);
	}
	
	public void Hide () {
		gameObject.SetActive(false);	
	}
	
	public void CancelAction() {
		Hide();		
	}
}
