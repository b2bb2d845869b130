/// <summary>
/// Names eight achievement kinds, from FIRST_LEVEL through level-count tiers to ALL_CHARACTERS.
/// </summary>
public enum AchievementType 
{
    FIRST_LEVEL,
    NORMAL_LEVELS_5,
    NORMAL_LEVELS_10,
    NORMAL_LEVELS_20,
    MASTER_LEVELS_5,
    MASTER_LEVELS_10,
    MASTER_LEVELS_20,
    ALL_CHARACTERS
}
