namespace SpaceSomething.Common.Constants
{
    /// <summary>
    /// The kinds of ship
    /// </summary>
    public enum ShipTypes
    {
        Drill
    }
}
