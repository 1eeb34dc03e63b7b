namespace SpaceSomething.Common.Constants
{
    /// <summary>
    /// The places on a ship where a cannon can be mounted
    /// </summary>
    public enum CannonSlots
    {
        Top
    }
}
