/*
 * Checks the Bradario.Common adapters and extension methods, covering enum descriptions and
 * default values, conversions of text to numbers, enums and bytes, the fallbacks used when text
 * cannot be read, and reading streams back as text. Each test builds its own values and makes
 * plain assertions, so the tests share no state.
 */
using System.Collections.Generic;
using System.IO;
using Bradario.Common.Adapters;
using Bradario.Common.Constants;
using Bradario.Common.Extensions;

namespace Bradario.Common.Tests;

public class AdapterTests
{
    /// <summary>
    /// Holds the constants read by ProperitesToList&lt;string&gt;; only "first" and "second" are
    /// expected, in declaration order, so the int constant is left out of the string list.
    /// </summary>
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
        Assert.Equal("Domain Name Service", ProtocolScheme.Dns.ToDescription<ProtocolScheme>());
        // The generic overload gives null for a member without a description, while the call at
        // 275 falls back to the member's name.
        Assert.Null(EqualityType.None.ToDescription<EqualityType>());
        Assert.Equal("HTTP", ProtocolScheme.Http.ToDefaultValue<ProtocolScheme>());
        Assert.Equal("yyyyMMdd", EnumAdapter.ToDefaultValue(DateTimeFormat.DateCompactAsFixed));
        Assert.Equal("NotEqualTo", EnumAdapter.ToDefaultValue(EqualityType.NotEqualTo));
    }

    [Fact]
    public void ExtensionsConvertTextAndConstants()
    {
        Assert.Equal(42, "42".ToInt());
        Assert.Equal(Direction.Left, "Left".ToEnum<Direction>());
        Assert.Equal(new List<string> { "first", "second" }, typeof(Names).ProperitesToList<string>());
        // Each pair of hex digits becomes one byte, so four characters give two bytes.
        Assert.Equal(new byte[] { 0x0A, 0xFF }, StringAdapter.ToBytes("0AFF"));
        Assert.Equal("2", StringAdapter.ToNameValuePairs("a=1;;b=2", ';', '=')["b"]);
        Assert.Equal("[Ø]", StringAdapter.ToDisplay(string.Empty));
        Assert.Equal("abc...", "abcdef".TruncateToLength(3));
        // The empty and null entries are skipped, so only "a" and "b" are joined, with one
        // separator.
        Assert.Equal("a,b", ListAdapter.ToString(new List<string> { "a", "", null, "b" }, ","));
        Assert.Equal("text", StreamAdapter.ToString(new MemoryStream(StringAdapter.ToBytes("74657874"))));
    }

    [Fact]
    public void ValueAdaptersFallBackOnTextTheyCannotRead()
    {
        // The extension on string gives int.MinValue for text it cannot parse, the object overload
        // below throws instead, and NullObjectAdapter gives null.
        Assert.Equal(int.MinValue, "4.2".ToInt());
        Assert.Equal(7, ObjectAdapter.ToInt("x", 7));
        Assert.Throws<FormatException>(() => ((object)"x").ToInt());
        Assert.Null(NullObjectAdapter.ToInt("4.2"));
        Assert.Equal(Direction.Down, ObjectAdapter.ToEnum(null, Direction.Down));
        Assert.Equal(DBNull.Value, ParameterAdapter.ToDbParameter(string.Empty));
    }

    [Fact]
    public void GuidFallsBackOnAMissingValue()
    {
        var fallback = Guid.NewGuid();
        Assert.Equal(fallback, ObjectAdapter.ToGuid(null, fallback));
    }

    [Fact]
    public void FileCopiedToAMemoryStreamReadsFromItsStart()
    {
        // A fresh temporary subdirectory keeps this file apart from files written by other runs.
        var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "text.txt");
        File.WriteAllText(file, "text");
        using var stream = File.OpenRead(file);

        // Reading the copy must give the whole "text", so the copy has to be read from its first
        // byte and not from where the source stream stopped.
        Assert.Equal("text", StreamAdapter.ToString(StreamAdapter.ToMemoryStream(stream)));
    }
}
