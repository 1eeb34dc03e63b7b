/*
 * Tests library helpers: word wrapping of text into a box with a fixed-width font, looking up game
 * settings by name, and mapping keyboard keys to the library's Key values. TenPixelFont builds a
 * SpriteFont by hand, without loading content, so the wrapping widths and heights are easy to
 * trace.
 */
using System.Linq;
using Bradario.Framework.GDK.Adapters;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Data;
using Bradario.Framework.GDK.Extensions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bradario.Framework.GDK.Tests;

public class LibraryTests
{
    /// <summary>
    /// A font whose printable ASCII characters are each 10 pixels wide, in lines 10 pixels high;
    /// with a texture, each character draws as that texture's top-left 10 by 10 pixels.
    /// </summary>
    public static SpriteFont TenPixelFont(Texture2D texture = null)
    {
        // This covers the 95 printable ASCII characters, codes 32 to 126.
        var characters = Enumerable.Range(32, 95).Select(c => (char)c).ToList();
        var boxes = characters.Select(_ => new Rectangle(0, 0, 10, 10)).ToList();
        // Each kerning entry is no left bearing, 10 wide and no right bearing. Line spacing is 10,
        // there is no extra spacing, and the space is the default character.
        return new SpriteFont(texture, boxes, boxes, characters, 10, 0, characters.Select(_ => new Vector3(0, 10, 0)).ToList(), ' ');
    }

    [Fact]
    public void FitToSpaceWrapsWordsAndKeepsEveryLineInsideTheBounds()
    {
        var font = TenPixelFont();

        // An 80-pixel width holds 8 characters, so the 11-character text breaks at its space.
        Assert.Equal(["hello", "world"], "hello world".FitToSpace(font, new Rectangle(0, 0, 80, 100), "..."));
        // A 40-pixel width holds 4 characters, so a word with no space is split within it.
        Assert.Equal(["abcd", "e"], "abcde".FitToSpace(font, new Rectangle(0, 0, 40, 100), "..."));
        // A 20-pixel height holds two lines, so the rest is cut and the last line ends with the
        // 3-character marker, 40 pixels in all.
        Assert.Equal(["abcd", "e..."], "abcdefghij".FitToSpace(font, new Rectangle(0, 0, 40, 20), "..."));
    }

    [Fact]
    public async Task FitToSpaceGivesACharacterWiderThanTheBoundsALineOfItsOwn()
    {
        // The bounds are 5 pixels wide and each character needs 10. The task has a 5-second limit,
        // so the test fails rather than hangs if wrapping never finishes.
        var lines = await Task.Run(() => "ab".FitToSpace(TenPixelFont(), new Rectangle(0, 0, 5, 100), "...")).WaitAsync(TimeSpan.FromSeconds(5));

        Assert.Equal(["a", "b"], lines);
    }

    [Fact]
    public void ScreenHeightSettingIsStoredUnderANamedKey()
    {
        // Empty is cast to GameSettings so settings can be added to it.
        var settings = (GameSettings)GameSettings.Empty;
        settings.Add(new GameSetting(GameSettingName.ScreenHeight, "720"));

        Assert.False(Assert.IsType<GameSetting>(settings.Lookup(GameSettingName.ScreenHeight)).IsEmpty);
    }

    [Fact]
    public void GameSettingsFindAStoredSetting()
    {
        var settings = (GameSettings)GameSettings.Empty;
        settings.Add(new GameSetting("MusicVolume", "7"));

        Assert.Equal("7", settings.Lookup("MusicVolume").Value);
        // A name that was never stored looks up as a setting whose key is the empty string.
        Assert.Equal(string.Empty, settings.Lookup("SoundVolume").Key);
    }

    [Fact]
    public void BothAltKeysBecomeAlt()
    {
        // The left and right Alt keys both map to the one Key.Alt.
        Assert.Equal(Key.Alt, KeyAdapter.ToKey(Keys.LeftAlt));
        Assert.Equal(Key.Alt, KeyAdapter.ToKey(Keys.RightAlt));
    }
}
