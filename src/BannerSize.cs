/// <summary>
/// Five banner size kinds, from Banner to Leaderboard, numbered zero to four.
/// </summary>
public enum BannerSize
{
    Banner = 0,
    SmartBanner = 1,
    MediumRectangle = 2,
    IABBanner = 3,
    Leaderboard = 4,
}
