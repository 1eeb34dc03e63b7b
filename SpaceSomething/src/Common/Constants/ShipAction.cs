namespace SpaceSomething.Common.Constants
{
    /// <summary>
    /// The moves a ship can take; None means no move has been picked yet.
    /// </summary>
    public enum ShipAction
    {
        None,
        MoveUp,
        MoveDown,
        MoveLeft,
        MoveRight
    }
}
