// Stand-in for the Unibill in-app billing plugin the shop's StoreBinding talks to. Written from
// that caller: it reports ready at once and answers every purchase unpaid (the failed event).
// Only a test may set paymentsAccepted, which makes purchases complete instead.
using System;
using System.Collections.Generic;

namespace Unibill
{
	public enum UnibillState
	{
		SUCCESS,
		CRITICAL_ERROR
	}

	public class PurchasableItem
	{
		public string Id;

		public PurchasableItem(string id)
		{
			Id = id;
		}
	}

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;

		public PurchaseEvent(PurchasableItem item)
		{
			PurchasedItem = item;
		}
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem;

		public PurchaseFailedEvent(PurchasableItem item)
		{
			PurchasedItem = item;
		}
	}

	public static class Unibiller
	{
		public static event Action<UnibillState> onBillerReady;
		public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
		public static event Action<PurchaseFailedEvent> onPurchaseFailed;

		/// <summary>
		/// False: every purchase fails unpaid. Set only by a test's own call, never by game code.
		/// </summary>
		public static bool paymentsAccepted = false;

		private static Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

		public static void Initialise()
		{
			Console.WriteLine("[Unibill] biller ready");
			if (onBillerReady != null)
				onBillerReady(UnibillState.SUCCESS);
		}

		/// <summary>
		/// No transaction log is kept here, so there is nothing to clear but the report.
		/// </summary>
		public static void clearTransactions()
		{
			Console.WriteLine("[Unibill] transactions cleared");
		}

		/// <summary>
		/// The catalogue lives in the store's configuration, not here: any id asked for is an item.
		/// </summary>
		public static PurchasableItem GetPurchasableItemById(string id)
		{
			PurchasableItem item;
			if (!items.TryGetValue(id, out item))
			{
				item = new PurchasableItem(id);
				items.Add(id, item);
			}
			return item;
		}

		public static void initiatePurchase(PurchasableItem item)
		{
			if (paymentsAccepted)
			{
				Console.WriteLine("[Unibill] purchase " + item.Id + " paid");
				if (onPurchaseCompleteEvent != null)
					onPurchaseCompleteEvent(new PurchaseEvent(item));
			}
			else
			{
				Console.WriteLine("[Unibill] purchase " + item.Id + " unpaid");
				if (onPurchaseFailed != null)
					onPurchaseFailed(new PurchaseFailedEvent(item));
			}
		}
	}
}
