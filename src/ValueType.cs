/// <summary>
/// Names fifteen value keys, from BEST_SCORE and MONEY to CURRENT_LANGUAGE.
/// </summary>
public enum ValueType {
    BEST_SCORE, MONEY, JUMPS, BEST_LEVEL, JUGGLER, UNLOCKED_JUGGLERS, GIFTS_GIVEN,
    ENDLESS_BOUGHT, ADS_REMOVED, SOUND_OFF, MUSIC_OFF, BEST_EXTREME_LEVEL,
    ADS_TRACKING_OPT_OFF, RUNS_NUMBER, CURRENT_LANGUAGE
}
