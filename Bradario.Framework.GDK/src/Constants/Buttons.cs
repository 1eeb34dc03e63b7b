namespace Bradario.Framework.GDK.Constants
{
    /// <summary>
    /// Provides Xbox style aliases for common button key maps.
    /// </summary>
    public sealed class Buttons
    {
        /// <summary>
        /// DPad Down
        /// </summary>
        public const KeyType ButtonDown = KeyType.Down;
        /// <summary>
        /// DPad Up
        /// </summary>
        public const KeyType ButtonUp = KeyType.Up;

        /// <summary>
        /// DPad Left
        /// </summary>
        public const KeyType ButtonLeft = KeyType.Left;

        /// <summary>
        /// DPad Right
        /// </summary>
        public const KeyType ButtonRight = KeyType.Right;

        /// <summary>
        /// Maps to the face Action button: A
        /// </summary>
        public const KeyType ButtonA = KeyType.Button0;

        /// <summary>
        /// Maps to the face Cancel button: B
        /// </summary>
        public const KeyType ButtonB = KeyType.Button1;

        /// <summary>
        /// Maps to the face button: X
        /// </summary>
        public const KeyType ButtonX = KeyType.Button3;

        /// <summary>
        /// Maps to the face button: Y
        /// </summary>
        public const KeyType ButtonY = KeyType.Button2;

        /// <summary>
        /// Maps to the Select button
        /// </summary>
        public const KeyType ButtonSelect = KeyType.Select;

        /// <summary>
        /// Maps to the Back button
        /// </summary>
        public const KeyType ButtonBack = KeyType.Back;

        /// <summary>
        /// Maps to the top left trigger button
        /// </summary>
        public const KeyType ButtonL = KeyType.Button4;

        /// <summary>
        /// Maps to the top right trigger button
        /// </summary>
        public const KeyType ButtonR = KeyType.Button5;

        /// <summary>
        /// Maps to the left trigger button
        /// </summary>
        public const KeyType ButtonZL = KeyType.Button6;

        /// <summary>
        /// Maps to the right trigger button
        /// </summary>
        public const KeyType ButtonZR = KeyType.Button7;

        /// <summary>
        /// Maps to the left stick press button
        /// </summary>
        public const KeyType ButtonLeftStick = KeyType.Button8;

        /// <summary>
        /// Maps to the right stick press button
        /// </summary>
        public const KeyType ButtonRightStick = KeyType.Button9;
    }
}
