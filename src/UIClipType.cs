/// <summary>
/// Names five UI clips, from NEW_LEVEL and GRAB to CLICK.
/// </summary>
public enum UIClipType
{
    NEW_LEVEL, GRAB, DISSAPOINTMENT,
    FREE_GIFT, CLICK
}
