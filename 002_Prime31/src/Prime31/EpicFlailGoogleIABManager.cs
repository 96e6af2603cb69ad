/*
 * Wraps the Prime31 Google in-app billing plugin for a Unity scene. Start hooks the plugin's
 * events and initializes billing with the public key. A billing-supported result triggers an
 * inventory query for a fixed product list. The query result stores the returned SKUs and consumes
 * any purchases still owned. Other code reaches the component through the static instance to buy
 * or consume by product id.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

namespace Prime31
{
	public class EpicFlailGoogleIABManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so the last instance to wake replaces any earlier one.
		/// </summary>
		public static EpicFlailGoogleIABManager instance = null;

		/// <summary>
		/// Stays false until the plugin raises the supported event, so callers that check before
		/// then see false.
		/// </summary>
		private bool billingSupported = false;
		private List<GoogleSkuInfo> _products;



		// NOTE! Put your key here. It is needed to verify the signature of the transaction data and ensure that it hasn't been tampered with!
		public string androidIABkey = "YOUR_ANDROID_IAB_PUBLIC_KEY";


		void Awake()
		{
			instance = this;


		}


		void Start()
		{


			// Subscribing before GoogleIAB.init lets the billing result raised after init reach
			// these handlers.
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceeded;
			GoogleIABManager.billingSupportedEvent += onBillingSupported;
			GoogleIABManager.billingNotSupportedEvent += onBillingNotSupported;




			GoogleIAB.init( androidIABkey );





		}
		private void queryInventorySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
		{
			Debug.Log( "received android total products: " + skus.Count );
			Debug.Log( "android purchases " + purchases.Count );

	

			_products = skus;

			// Let's check to see if we have any leftovers and need to consume them
			consumePreviousPurchases( purchases );






			// Remove the queryInventory event handler.
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceeded;
		}

		private void onBillingSupported()
		{
			billingSupported = true;
				
			// Only these seven SKUs are queried, so the inventory lists no other products.
			string[] IAP = new string[] { "com.valmeria.epic.unlockbutcherius", "com.valmeria.epic.unlockchainus", "com.valmeria.epic.unlockdislikus", "com.valmeria.epic.unlocketeceterus", "com.valmeria.epic.unlockminotaurus", "com.valmeria.epic.unlockplatformus", "com.valmeria.epic.unlockzius" };
			GoogleIAB.queryInventory( IAP );

			Debug.Log( "Google - billing supported" );
		
		}


		private void onBillingNotSupported( string error )
		{
			billingSupported = false;
			Debug.Log( "Google - billing NOT supported " );
		}

		public bool isBillingSupported()
		{
			return billingSupported;
		}

		public void purchaseProduct(string productId)
		{
			GoogleIAB.purchaseProduct( productId );
		}

		public void consumeProduct(string productId)
		{
			GoogleIAB.consumeProduct( productId );
		}

		#region private

		private void consumePreviousPurchases( List<GooglePurchase> oldPurchases )
		{
			GoogleIABManager.consumePurchaseSucceededEvent += consumedOldPurchaseSuccess;
			GoogleIABManager.consumePurchaseFailedEvent += consumedOldPurchaseFailed;

			// With an empty list, the handlers stay attached until a later consume event,
			// including one caused by consumeProduct.
			foreach( var purchase in oldPurchases )
			{
				MonoBehaviour.print( "Consuming old purchase " + purchase.productId + " - purchased at " + purchase.purchaseTime );
				consumeProduct( purchase.productId );
			}
		}

		private void consumedOldPurchaseSuccess( GooglePurchase purchase )
		{
			// The first success or failure detaches both handlers, so outcomes of any further
			// consumes in the same batch reach neither handler.
			GoogleIABManager.consumePurchaseSucceededEvent -= consumedOldPurchaseSuccess;
			GoogleIABManager.consumePurchaseFailedEvent -= consumedOldPurchaseFailed;
		}

		private void consumedOldPurchaseFailed( string error )
		{
			GoogleIABManager.consumePurchaseSucceededEvent -= consumedOldPurchaseSuccess;
			GoogleIABManager.consumePurchaseFailedEvent -= consumedOldPurchaseFailed;

			MonoBehaviour.print( "Failed consuming old purchase " + error );
		}

		#endregion
	}


}
