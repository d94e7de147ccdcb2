/*
 * Static bridge between Unibill and one StoreController. StartStore stores the controller,
 * subscribes to the ready, purchase-complete and purchase-failed events, then initialises Unibill.
 * Each purchase event is forwarded to the controller with the item's id.
 */
using UnityEngine;
using Unibill;


namespace MIVEFEN.Stores
{
	public class StoreBinding
	{
		protected static StoreController controller;
		
		public StoreBinding()
		{
			
		}
		
		public static void StartStore(StoreController contrl)
		{
			// The controller is assigned before Initialise, so callbacks raised during
			// initialisation already have it. Calling StartStore again subscribes the handlers
			// once more, so each event would then reach the controller twice.
			controller = contrl;
			Unibiller.onBillerReady += onBillerReady;
			Unibiller.onPurchaseCompleteEvent += onPurchased;
			Unibiller.onPurchaseFailed += onFailed;
			Unibiller.Initialise();
			Unibiller.clearTransactions();
		}
		
			
		public static void RequestItem(int i)
		{
		}
		
		public static void SetAppstoreCallbackHandler(string name)
		{
			
		}
		
		public static void RequestItem(string id)
		{
			// Ids arrive here as "1" to "5" from StoreController.PurchaseItem.
			PurchasableItem price = Unibiller.GetPurchasableItemById(id);
			Unibiller.initiatePurchase(price);
		}
		
		public static void AddItemID(string id)
		{
		}
		
		public static void Restore()
		{
			
		}
		
		protected static void onBillerReady(UnibillState state)
		{
			// Any state other than CRITICAL_ERROR, warnings included, counts as ready.
			if (state != UnibillState.CRITICAL_ERROR)
			{
				controller.LoadedProducts();
			}
		}
		
		protected static void onPurchased(PurchaseEvent e)
		{
			controller.TransactionSuccessful(e.PurchasedItem.Id);
		}
		
		protected static void onFailed(PurchaseFailedEvent e)
		{
			controller.TransactionCancelled(e.PurchasedItem.Id);
		}
		

	}
}
