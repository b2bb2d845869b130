/// <summary>
/// Names three video kinds: continue, coins and double gift.
/// </summary>
public enum VideoType 
{
    CONTINUE, COINS, DOUBLE_GIFT,
}
