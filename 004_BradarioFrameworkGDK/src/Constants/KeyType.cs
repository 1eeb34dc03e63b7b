namespace Bradario.Framework.GDK.Constants
{
    /// <summary>
    /// Game actions that keys are bound to. None means "unbound" and is filtered out by
    /// KeyAdapter.ToKeyTypeList.
    /// </summary>
    public enum KeyType
    {
        None,
        Up,
        Down,
        Left,
        Right,
        Select,
        Back,
        Button0,
        Button1,
        Button2,
        Button3,
        Button4,
        Button5,
        Button6,
        Button7,
        Button8,
        Button9
    }
}
