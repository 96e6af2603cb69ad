// Stand-in for Prime31's Google In-App Billing plugin: billing is supported, and every purchase answers
// unpaid unless a test's own call says paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public long purchaseTime;
		public override string ToString() { return productId; }
	}

	public class GoogleSkuInfo
	{
		public string productId;
	}

	public class GoogleIABManager : AbstractManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void Inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
		internal static void Purchased(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void PurchaseFailed(string e, int r) { if (purchaseFailedEvent != null) purchaseFailedEvent(e, r); }
		internal static void Consumed(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
		internal static void ConsumeFailed(string e) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }
	}

	public static class GoogleIAB
	{
		const int userCanceled = 1;
		static bool paid;
		static List<GooglePurchase> owned = new List<GooglePurchase>();

		/// <summary>For a test's own use only: later purchases answer paid.</summary>
		public static void SetPaidForTest(bool value) { paid = value; }

		/// <summary>
		/// The public key is ignored and billing is always reported supported, unlike the Prime31
		/// plugin, which can raise billingNotSupportedEvent on a device without billing.
		/// </summary>
		public static void init(string publicKey)
		{
			GoogleIABManager.Get<GoogleIABManager>().Answer(GoogleIABManager.BillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string s in skus) infos.Add(new GoogleSkuInfo { productId = s });
			List<GooglePurchase> mine = new List<GooglePurchase>(owned);
			GoogleIABManager.Get<GoogleIABManager>().Answer(() => GoogleIABManager.Inventory(mine, infos));
		}

		/// <summary>
		/// Unless the test flag is set, each purchase fails as a user cancel a frame later, where
		/// the plugin opens Google Play's purchase screen.
		/// </summary>
		public static void purchaseProduct(string sku)
		{
			GoogleIABManager m = GoogleIABManager.Get<GoogleIABManager>();
			if (!paid)
			{
				m.Answer(() => GoogleIABManager.PurchaseFailed("User canceled", userCanceled));
				return;
			}
			GooglePurchase p = new GooglePurchase { productId = sku, purchaseTime = DateTime.UtcNow.Ticks };
			owned.Add(p);
			m.Answer(() => GoogleIABManager.Purchased(p));
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase p = owned.Find(x => x.productId == sku);
			GoogleIABManager m = GoogleIABManager.Get<GoogleIABManager>();
			if (p == null)
			{
				m.Answer(() => GoogleIABManager.ConsumeFailed("Item not owned: " + sku));
				return;
			}
			owned.Remove(p);
			m.Answer(() => GoogleIABManager.Consumed(p));
		}
	}
}
