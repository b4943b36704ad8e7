namespace Gameplay
{
    /// <summary>
    /// The answer handed to a Data.PurchaseCallback.
    /// </summary>
    public enum PurchaseResult
    {
        Failed,
        Success,
        NotEnough
    }
}
