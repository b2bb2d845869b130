/// <summary>
/// Callback shape with no arguments and no return value.
/// </summary>
public delegate void OnShared();
