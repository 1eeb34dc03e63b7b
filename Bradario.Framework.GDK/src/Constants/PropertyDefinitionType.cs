/*
 * Kinds of property definition: Number, Selection, Text, or None.
 */
namespace Bradario.Framework.GDK.Constants
{
    public enum PropertyDefinitionType
    {
        None,
        Number,
        Selection,
        Text
    }
}
