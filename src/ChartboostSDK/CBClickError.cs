/*
 * Declares four click failure kinds: invalid or unrecognized URI, age-gate failure, internal.
 */
namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid = 0,
        UriUnrecognized = 1,
        AgeGateFailure = 2,
        Internal = 3,
    }
}
