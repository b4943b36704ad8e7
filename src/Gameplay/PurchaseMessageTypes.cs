namespace Gameplay
{
    /// <summary>
    /// The shop's popup messages. The member name is part of each message's text keys.
    /// </summary>
    public enum PurchaseMessageTypes
    {
        OK,
        Success_PurchaseBegin,
        Loading,
        NO_CONNECTION,
        TIMEOUT,
        TWITTER_FAILURE
    }
}
