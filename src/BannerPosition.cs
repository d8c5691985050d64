/// <summary>
/// Seven banner screen anchors (edges, corners, center), numbered zero to six.
/// </summary>
public enum BannerPosition
{
    Bottom = 0,
    Top = 1,
    TopLeft = 2,
    TopRight = 3,
    BottomLeft = 4,
    BottomRight = 5,
    Center = 6,
}
