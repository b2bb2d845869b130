/// <summary>
/// Names three camera positions: the default one, the shop and the UI.
/// </summary>
public enum CameraPosition 
{
	DEFAULT,
	SHOP,
	UI,
}
