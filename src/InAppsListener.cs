/// <summary>
/// Receives in-app purchase outcomes: money added, products or heroes bought, failures,
/// initialisation and restores.
/// </summary>
public interface InAppsListener {

	void onMoneyAdded(int val);

    void onNonConsumablePurchased(ProductsNonConsumable product, int index, string ident="");

	void onPurchaseFail(string mess);

	void onInAppsInitialised();

    void onPurchasesRestored();

    void onPurchasesRestoredFailed();

	void onHeroPurchased(int jugglerId);
}
