/*
 * Checks model rules: stat requirements that decide where a mob may walk, modifiers combined by
 * name, class ranks and cloning, Empty values, status flags and a party's highest level.
 */
using Bradario.Common.Constants;
using Bradario.Fentedex.Constants;
using Bradario.Fentedex.Model;

namespace Bradario.Fentedex.Tests;

public class ModelTests
{
    [Fact]
    public void RequirementsDecideWhereAMobMayWalk()
    {
        var mob = new PartyMember { Level = 3 };
        mob.Statistics[StatisticNames.Strength].Value = 5;
        var tile = new Tile("grass1");
        // A tile with no requirements is walkable.
        Assert.True(tile.IsWalkable(mob));
        tile.WalkableRequirements.Add(new StatisticRequirement(EqualityType.LessThan, StatisticType.Strength, 6));
        tile.WalkableRequirements.Add(Requirement.FromRequirement(new StatisticRequirement(EqualityType.EqualTo, StatisticType.Level, 3)));
        // Strength 5 is less than 6 and the level equals 3, so both requirements pass; at level 4
        // the second fails.
        Assert.True(tile.IsWalkable(mob));
        mob.Level = 4;
        Assert.False(tile.IsWalkable(mob));
        Assert.False(new Tile("grass1", "", [new ImpossibleRequirement()]).IsWalkable(new PartyMember()));
        // Copying the Empty requirement yields null.
        Assert.Null(Requirement.FromRequirement(Requirement.Empty));
    }

    [Fact]
    public void ModifiersCombineByName()
    {
        var race = new Race();
        race.Modifiers.Add("STR", new Modifier("STR", 2, ModifierType.Additive));
        var others = Modifiers.Empty;
        others.Add("STR", new Modifier("STR", 3, ModifierType.Mutiplier));
        others.Add("AGI", new Modifier("AGI", 1, ModifierType.Additive));
        var combined = race.ApplyModifiers(others);
        // STR is the race's additive 2 times the multiplier 3, which is 6. AGI, found only in the
        // others, stays 1. A name in neither set looks up as empty.
        Assert.Equal((6.0, 1.0, true), (combined.Lookup("STR").Value, combined.Lookup("AGI").Value, combined.Lookup("LCK").IsEmpty));
        Modifiers[] applied = [new Classes().ApplyModifiers(others), Armor.Empty.ApplyModifiers(others), Weapon.Empty.ApplyModifiers(others), Bag.Empty.ApplyModifiers(others), MaterialType.Empty.ApplyModifiers(others), new PartyMember().ApplyModifiers(others)];
        // Each of these holders adds no modifiers of its own, so applying the others leaves their
        // two names, STR and AGI.
        Assert.All(applied, m => Assert.Equal(2, m.Count));
    }

    [Fact]
    public void ClassTreeRanksAndClones()
    {
        Assert.True(Class.Empty.IsEmpty);
        var fighter = new Class { Name = "Fighter", ParentClass = Class.Empty };
        var knight = new Class { Name = "Knight", ParentClass = fighter };
        var copy = new Classes { fighter, knight, new Class { Name = "Paladin", ParentClass = knight } }.Clone();
        // Rank counts the parents above a class: Fighter's parent is Empty, so it is 0, Knight is
        // 1 and Paladin 2.
        Assert.Equal([0, 1, 2], copy.Select(c => c.GetRank()));
        // The clone links parents and children to the copies, not to the classes it was built
        // from.
        Assert.Same(copy.Lookup("Knight"), copy.Lookup("Paladin").ParentClass);
        Assert.Same(copy.Lookup("Paladin"), Assert.Single(copy.Lookup("Knight").Children));
        Assert.True(copy.Lookup("Mage").IsEmpty);
    }

    [Fact]
    public void EmptyValuesAreEmpty()
    {
        Assert.True(Statistic.Empty.IsEmpty);
        Assert.True(MaterialType.Empty.IsEmpty);
        Assert.True(Map.Empty.IsEmpty);
    }

    [Fact]
    public void MobStatusesCombineAsSeparateFlags()
    {
        var member = new PartyMember { Status = MobStatus.Paralyzed | MobStatus.Asleep };
        // Status values combine as bit flags, so a flag that was not set stays unset.
        Assert.False(member.Status.HasFlag(MobStatus.Poisoned));
    }

    [Fact]
    public void PartyHighestLevelIsItsTopMembers()
    {
        var party = new Party();
        // An empty party reports level 0; otherwise the highest member level, here 7.
        Assert.Equal(0, party.GetHighestLevel());
        party.Members.AddRange([new PartyMember { Level = 3 }, new PartyMember { Level = 7 }, new PartyMember { Level = 5 }]);
        Assert.Equal(7, party.GetHighestLevel());
    }
}
