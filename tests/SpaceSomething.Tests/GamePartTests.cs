/*
 * Round-trips three kinds of game part through JSON, then activates a SetFlagPart's view and reads
 * the shared GlobalObjects.Flags dictionary for the flag it set.
 */
using SpaceSomething.GameParts;

namespace SpaceSomething.Tests;

/// <summary>
/// Views need the control scheme that a Game sets up, so these run beside the game.
/// </summary>
[Collection("Game")]
public class GamePartTests
{
    [Fact]
    public void FromJsonGivesBackThePartThatWroteIt()
    {
        GamePart[] parts =
        [
            new SetFlagPart { ID = 1, Name = "Open", NextGamePartId = 2, FlagName = "Door", FlagValue = "Open" },
            new VideoPart { ID = 2, Name = "Intro", NextGamePartId = 3, VideoName = "Intro1" },
            new StringFlagConditionPart { ID = 3, Name = "Check", NextGamePartId = 4, FlagName = "Door", ConditionString = "!=", ValueToTest = "Open", FailureGamePartId = "1" },
        ];

        foreach (var part in parts)
        {
            var json = part.ToJson();
            // The copy must come back as the same concrete subtype and serialize to identical
            // JSON, so a field dropped in either direction fails here.
            var copy = GamePart.FromJson(json);

            Assert.IsType(part.GetType(), copy);
            Assert.Equal(json, copy.ToJson());
        }
    }

    [Fact]
    public void ASetFlagPartsViewSetsItsFlagWhenActivated()
    {
        var part = new SetFlagPart { FlagName = "Hatch", FlagValue = "Closed" };
        var view = part.GetViewForGamePart(null);
        // Checking that the flag is absent first shows it comes from Activate and not from earlier
        // state in the shared fixture.
        Assert.False(GlobalObjects.Flags.ContainsKey("Hatch"));

        view.Activate();

        Assert.Equal("Closed", GlobalObjects.Flags["Hatch"]);
        Assert.False(view.IsActive);
    }
}
