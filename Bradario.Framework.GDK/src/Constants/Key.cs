/*
 * Engine-side key identifiers covering letters, top-row digits, modifiers, arrows, editing keys,
 * keypad digits and gamepad buttons. None is the default value and means no key, and KeyAdapter
 * has no MonoGame keyboard mapping for the gamepad members.
 */
namespace Bradario.Framework.GDK.Constants
{
    public enum Key
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        One, Two, Three, Four, Five, Six, Seven, Eight, Nine, Zero,
        Tab, CapsLock, Shift, Control, Alt,
        Backspace, Enter,
        Up, Down, Left, Right,
        Space, Escape, Tilde,
        NumPad0, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        DPadUp, DPadDown, DPadLeft, DPadRight, ButtonLeftStick, ButtonRightStick, ButtonA, ButtonB, ButtonX, ButtonY, ButtonSelect, ButtonBack, ButtonLeftShoulder, ButtonRightShoulder, ButtonLeftTrigger, ButtonRightTrigger
    }
}
