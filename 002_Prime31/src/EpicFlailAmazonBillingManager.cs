/*
 * Wraps the Amazon in-app store: Awake starts it when the build setting enables Amazon, and
 * purchase results reach listeners through static events.
 */
using UnityEngine;
using System;

public class EpicFlailAmazonBillingManager : MonoBehaviour
{
	public static EpicFlailAmazonBillingManager instance = null;

	public static event Action<string> productPurchaseSuccessEvent;
	public static event Action<string> productPurchaseFailureEvent;

	public static bool amazonEnabled = false;

	bool isInitialized = false;

	void Awake()
	{
		instance = this;
		amazonEnabled = CompilationSettings.AMAZON;
		// isInitialized changes only in this callback, so isReady stays false until the store
		// reports back, and permanently when Amazon is disabled.
		if (amazonEnabled) AmazonIAP.AmazonStore.Initialize(() => isInitialized = true);
	}

	public void Purchase(string sku)
	{
		AmazonIAP.AmazonStore.Purchase(sku, s => productPurchaseSuccessEvent(s), s => productPurchaseFailureEvent(s));
	}

	public bool isReady()
	{
		return isInitialized;
	}
}
