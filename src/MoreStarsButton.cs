/*
 * A shop button that either buys a consumable product at its shown price or, when it has no price
 * label, requests a video for stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreStarsButton : MonoBehaviour {

	public Text price;

	public ProductsConsumable product;

	public void init(Purchaser purch){
		if (price != null){
			price.text = purch.getProductPrice(product);
		}
	}

	/// <summary>
	/// With a price label it buys only while the purchaser is initialized, and otherwise does
	/// nothing.
	/// </summary>
	public void onPurchase(){
		if (price != null){
			if (GameEngine.instance.purchaser.IsInitialized()){
				GameEngine.instance.purchaser.buyConsumable(product);
			}
		}else{
			GameEngine.instance.showVideoForStars();

		}
	}
}
