/// <summary>
/// Axes allowed for random movement; None disables it.
/// </summary>
public enum RandomMoveCoordinates
{
    None = 0,
    XY = 1,
    XZ = 2,
    YZ = 3,
    XYZ = 4,
}
