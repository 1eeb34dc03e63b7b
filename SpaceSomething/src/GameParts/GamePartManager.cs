/*
 * Declares the GamePartManager class, which holds no members or state.
 */
using System.Runtime.CompilerServices;
using SpaceSomething.Content;
using Bradario.Framework.GDK.Data;

namespace SpaceSomething.GameParts
{
    public class GamePartManager
    {

    }
}
