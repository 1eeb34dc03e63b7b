/*
 * Manifest resource names of embedded images; SpriteBatchExtensions loads Dot through them to draw
 * rectangles.
 */
namespace Bradario.Framework.GDK
{
    internal sealed class ResourceNames
    {
        #region Views

        public const string WindowViewSliver = "Bradario.Framework.GDK.Controls.Views.Resources.WindowViewSliver.png";
        public const string WindowViewCorner = "Bradario.Framework.GDK.Controls.Views.Resources.WindowViewCorner.png";
        public const string Dot = "Bradario.Framework.GDK.Controls.Views.Resources.Dot.png";

        #endregion
    }
}
