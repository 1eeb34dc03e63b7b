using System.Collections.Generic;
using Bradario.Common.Adapters;
using Bradario.Common.Constants;

namespace Bradario.Common.Tests;

public class AdapterTests
{
    private sealed class Names
    {
        public const string First = "first";
        public const int Number = 1;
        public const string Second = "second";
    }

    [Fact]
    public void EnumDescriptionComesFromItsAttributeOrItsName()
    {
        Assert.Equal("!=", EqualityType.NotEqualTo.ToDescription());
        Assert.Equal("None", EqualityType.None.ToDescription());
    }

    [Fact]
    public void ExtensionsConvertTextAndConstants()
    {
        Assert.Equal(42, "42".ToInt());
        Assert.Equal(Direction.Left, "Left".ToEnum<Direction>());
        Assert.Equal(new List<string> { "first", "second" }, typeof(Names).ProperitesToList<string>());
    }
}
