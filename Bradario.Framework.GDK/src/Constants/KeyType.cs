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
        Button9,
        /// <summary>
        /// Actions of the editor's own screens, which bind them to keys of their own.
        /// </summary>
        MenuUp,
        MenuDown,
        MenuLeft,
        MenuRight,
        MenuAdvance,
        MenuOpen,
        Rotate,
        Paint,
        CursorToggle,
        ControlModifier,
        Block,
        EditCell,
        /// <summary>
        /// Names that the programs bind or read for the actions above. Each is the same value as
        /// the action the framework's views read, so a key bound to Confirm selects in every
        /// menu, and one bound to Backspace deletes on the on-screen keyboard.
        /// </summary>
        Confirm = Select,
        Accept = Select,
        Enter = Select,
        Action = Select,
        Start = Select,
        MenuSelect = Select,
        Cancel = Back,
        Menu = Back,
        SingleKeyUp = Up,
        SingleKeyDown = Down,
        Interact = Button0,
        Fly = Button0,
        Special1 = Button0,
        Backspace = Button1,
        Special2 = Button2,
        Shift = Button3,
        PageLeft = Button4,
        PageRight = Button5,
        Previous = Button6,
        Next = Button7,
        Control = Button8
    }
}
