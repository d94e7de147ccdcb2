/*
 * Builds the shop as an inactive root object named "Shop" holding a StoreController, a list object
 * with a ShopRoller, and one tappable pack per caption. Each pack's StoreItem points back to the
 * store and the roller and carries its zero-based index. The roller's list and the store's items
 * are a single shared array.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The menu's shop window, a root object named "Shop" (its StoreController keeps itself across
	/// scenes): five coin packs on a scrolling list, the coins label and the connecting indicator.
	/// </summary>
	public static class ShopWindow
	{
		/// <summary>
		/// The length of this array sets both the number of packs and the size of both item arrays,
		/// and the strings serve only as the packs' captions.
		/// </summary>
		static readonly string[] packs = { "1999 coins", "5999 coins", "9999 coins", "13999 coins", "19000 coins" };

		public static StoreController Build()
		{
			GameObject shop = Make.Inactive("Shop", null);
			StoreController store = shop.AddComponent<StoreController>();
			store.coins = Make.Text("ShopCoins", shop.transform, "").gameObject;
			store.connectingIndicator = Make.Obj("ConnectingIndicator", shop.transform);
			store.indicatorTitle = Make.Text("IndicatorTitle", store.connectingIndicator.transform, "Conntecting...").gameObject;
			GameObject list = Make.Obj("ShopList", shop.transform);
			ShopRoller roller = list.AddComponent<ShopRoller>();
			roller.control = store;
			store.items = new GameObject[packs.Length];
			store.itemsUnderlay = new GameObject[packs.Length];
			for (int i = 0; i < packs.Length; i++)
			{
				GameObject pack = Make.Tappable("Pack" + (i + 1), list.transform);
				// The packs stack downward 20 units apart: Pack1 is at y 0 and Pack5 at y -80.
				pack.transform.localPosition = new Vector3(0, -20 * i, 0);
				pack.GetComponent<BoxCollider>().enabled = false;
				StoreItem item = pack.AddComponent<StoreItem>();
				item.control = store;
				item.shop = roller;
				// The index starts at zero while the object names start at one, so Pack3 has num
				// 2.
				item.num = i;
				Make.Text("Pack" + (i + 1) + "Label", pack.transform, packs[i]);
				store.items[i] = pack;
				store.itemsUnderlay[i] = Make.Obj("Pack" + (i + 1) + "Underlay", pack.transform);
				Make.Renderer(store.itemsUnderlay[i]);
			}
			// An array is a reference, so the roller and the store share one array, and a change
			// made through either is seen by the other.
			roller.listG = store.items;
			return store;
		}
	}
}
