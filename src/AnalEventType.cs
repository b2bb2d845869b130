/// <summary>
/// Names nine event kinds, from GAME_OVER through PURCHASE to CHEST.
/// </summary>
public enum AnalEventType 
{
    GAME_OVER, GAME_QUIT, BUY_CHARACTER, PURCHASE, TREASURE, CONTINUE, INCOME, VIDEO, CHEST
}
