/// <summary>
/// Three positions with fixed integer values.
/// </summary>
public enum Position
{
    Middle = 0,
    Bottom = 1,
    Bottom02 = 2,
}
