/*
 * Reports an in-app purchase to AppLovin as an "iap" event through the static instance set in
 * Awake, sending amount, currency, product id and signature as strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApplovinAnals : MonoBehaviour {

	public static ApplovinAnals instance;

	public ApplovinAnals ()
	{
		
	}
	
	void Awake ()
	{
		instance = this;
	}


	public void reportProduct(string iapId, float price, string currency, string signature=" ")
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();

		Debug.Log("Reporting "+price+" "+currency+" "+iapId);
		// Invariant culture keeps a price of 1.99 as "1.99" whatever the device locale.
		dictionary.Add("amount", price.ToString(System.Globalization.CultureInfo.InvariantCulture));
		dictionary.Add("currency", currency);
		dictionary.Add("receipt_data", iapId);
		dictionary.Add("receipt_data_signature", signature);
		AppLovin.TrackEvent("iap", dictionary); 
	}
}
