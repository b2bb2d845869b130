/// <summary>
/// Names two one-time products: ad removal and all levels.
/// </summary>
public enum ProductsNonConsumable
{
    REMOVE_ADS, ALL_LEVELS
}
