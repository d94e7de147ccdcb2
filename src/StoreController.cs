/*
 * Runs the coin shop screen and persists across scene loads. Awake passes the product ids to
 * StoreBinding and starts it with this controller, which then receives LoadedProducts,
 * TransactionSuccessful or TransactionCancelled. Items stay locked and swiping stays off until
 * products load. A successful purchase adds coins through Global.Currency, turns ads off and
 * unlocks the list, while a failure shows a message for three seconds.
 */
using UnityEngine;
using MIVEFEN.MoPub.Implementation;

public class StoreController : MonoBehaviour 
{
	public GameObject connectingIndicator;
	public GameObject indicatorTitle;
	public GameObject coins;
	public GameObject[] items;
	public GameObject[] itemsUnderlay;
	
	string indicatorDefaultTitle = "Conntecting...";
	public bool swipeEnabled = false;
	
	string[] ids = new string[]{"com.zensazo_entertainment.footballworldcup.gold2", 
		"com.zensazo_entertainment.footballworldcup.gold5",
		"com.zensazo_entertainment.footballworldcup.gold8",
		"com.zensazo_entertainment.footballworldcup.gold11",
		"com.zensazo_entertainment.footballworldcup.gold15"};
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		for(int i=0; i<ids.Length; i++)
		{
			MIVEFEN.Stores.StoreBinding.AddItemID(ids[i]);
		}
		MIVEFEN.Stores.StoreBinding.SetAppstoreCallbackHandler( "Shop" );
		MIVEFEN.Stores.StoreBinding.StartStore(this);	
	}
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		// Currency is read here once; afterwards this label changes only through RefreshCurrency,
		// not through CurrencyChangedEvent.
		coins.GetComponent<TextMesh>().text = Global.Currency.ToString();
	}
	
	public void LoadedProducts()
	{
		connectingIndicator.SetActive(false);
		IAPReady();
	}
	
	public void TransactionSuccessful(string id)
	{
		// Ids "1" to "5" come from PurchaseItem(0) to PurchaseItem(4); PurchaseItem(2), for
		// example, requests "3" and grants 9999 coins. Each += goes through the Currency setter,
		// which saves and raises CurrencyChangedEvent.
		if(id.Equals("1"))
		{
			Global.Currency += 1999;
			Global.noAds = true;
			SaveNoAds();
		}
		else if(id.Equals("2"))
		{
			Global.Currency += 5999;
			Global.noAds = true;
			SaveNoAds();
		}
		else if(id.Equals("3"))
		{
			Global.Currency += 9999;
			Global.noAds = true;
			SaveNoAds();
		}
		else if(id.Equals("4"))
		{
			Global.Currency += 13999;
			Global.noAds = true;
			SaveNoAds();
		}
		else if(id.Equals("5"))
		{
			Global.Currency += 19000;
			Global.noAds = true;
			SaveNoAds();
		}
		// Runs for every successful id, including ones outside "1" to "5", which add no coins.
		AdManager200.DisableAds();
		RefreshCurrency();
		ToggleItemsLock(true);
		swipeEnabled = true;
	}
	
	public void RefreshCurrency()
	{
		coins.GetComponent<TextMesh>().text = Global.Currency.ToString();	
	}

	void SaveNoAds()
	{
		AdManager200.DisableAds();
		PlayerPrefs.Save();
	}
	
	public void TransactionCancelled(string id)
	{
		ToggleItemsLock(true);
		swipeEnabled = true;
		connectingIndicator.SetActive(true);
		indicatorTitle.GetComponent<TextMesh>().text = "Payment error";
		// Invoke counts scaled time, so while Time.timeScale is below 1 the message stays up
		// longer than 3 real seconds.
		Invoke("ResetIndicator", 3f);
	}
	
	void RequestedItemNotFound(string id)
	{
		ToggleItemsLock(true);
		swipeEnabled = true;
		connectingIndicator.SetActive(true);
		indicatorTitle.GetComponent<TextMesh>().text = "Item not found";
		Invoke("ResetIndicator", 3f);
	}
	
	void LoadingProducts()
	{
	}
	
	void UserCantMakePayments()
	{
		// Unlike the other failure handlers, this locks the items and leaves swipeEnabled as it
		// was.
		ToggleItemsLock(false);
		connectingIndicator.SetActive(true);
		indicatorTitle.GetComponent<TextMesh>().text = "Payment error";
		Invoke("ResetIndicator", 3f);		
	}
	
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
		RefreshCurrency();
	}
	
	void IAPReady()
	{
		ToggleItemsLock(true);
		swipeEnabled = true;
	}
	
	/// <summary>
	/// Loads "Textures/Shop/1" and onward, or their "_Lock" variants, for each underlay, and items
	/// must be at least as long as itemsUnderlay. renderer.material gives each underlay its own
	/// material instance, so the texture change stays on that underlay.
	/// </summary>
	void ToggleItemsLock(bool enabled)
	{
		for(int i=0; i<itemsUnderlay.Length; i++)
		{
			if(enabled)
			{
				itemsUnderlay[i].renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Shop/"+(i+1).ToString());
				items[i].GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
				itemsUnderlay[i].renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Shop/"+(i+1).ToString()+"_Lock");
				items[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
	public void PurchaseItem(int num)
	{
		// Turns the zero-based index into the one-based id, so num 0 requests "1".
		string data = (num+1).ToString();
		MIVEFEN.Stores.StoreBinding.RequestItem(data);
	}
	
	void ResetIndicator()
	{
		connectingIndicator.SetActive(false);
		indicatorTitle.GetComponent<TextMesh>().text = indicatorDefaultTitle;
	}
}
