/// <summary>
/// Names thirteen screens, from IN_GAME_SCREEN through SHOP_SCREEN to OPTIONS.
/// </summary>
public enum GameScreen 
{
    IN_GAME_SCREEN,
    LEVEL_COMPLETED,
    END_SCREEN,
    START_SCREEN,
    MAP_SCREEN,
    SHOP_SCREEN,
    GIFT_SCREEN,
	CONTINUE_SCREEN,
	PAUSE_SCREEN,
    PUCHAR_SCREEN,
    UNLOCK_TURBO,
    MORE_STARS,
    OPTIONS
}
