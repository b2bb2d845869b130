/// <summary>
/// Names nine PUCHAR kinds: level counts, all characters, totals and best scores.
/// </summary>
public enum PucharType
{
    LEVELS_10,
    LEVELS_20,
    ALL_CHARACTERS,
    TOTAL_1000,
    TOTAL_10000,
    TOTAL_50000,
    BEST_50,
    BEST_100,
    BEST_300
}
