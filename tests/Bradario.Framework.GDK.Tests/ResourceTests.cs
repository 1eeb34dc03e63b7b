/*
 * Checks, for each listed name, that a PNG embedded in the assembly holding Game opens through a
 * ResourceProvider and is not empty.
 */
using Bradario.Common.Logging;
using Bradario.Common.Resources;
using Bradario.Framework.GDK.Architecture;

namespace Bradario.Framework.GDK.Tests;

public class ResourceTests
{
    [Theory]
    [InlineData("Dot")]
    [InlineData("WindowViewCorner")]
    [InlineData("WindowViewSliver")]
    public void WindowImagesAreEmbeddedUnderTheNamesTheViewsRead(string name)
    {
        var provider = new ResourceProvider(typeof(Game).Assembly, LogManager.EmptyLogWriter);

        using var stream = provider.GetStream($"Bradario.Framework.GDK.Controls.Views.Resources.{name}.png");

        Assert.True(stream.Length > 0);
    }
}
