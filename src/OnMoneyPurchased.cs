/// <summary>
/// Callback shape taking a single int value and returning nothing.
/// </summary>
public delegate void OnMoneyPurchased(int val);
