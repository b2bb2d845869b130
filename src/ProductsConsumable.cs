/// <summary>
/// Names three consumable products by coin amount: 200, 500 and 1000.
/// </summary>
public enum ProductsConsumable
{
	COINS_200,
    COINS_500,
	COINS_1000,
}
