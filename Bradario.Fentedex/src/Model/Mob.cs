/*
 * Serves as the base for a creature with stats, equipment, classes, race, bag and modifiers, plus
 * animations keyed by type. The constructor fills each part with an empty placeholder, and
 * ApplyModifiers merges the mob's own modifiers with passed ones into a new collection.
 * SetAnimations must run before ChangeAnimation, UpdateAnimation or Draw, since those read the
 * dictionary or current animation it sets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Fentedex.Constants;
using Bradario.Framework.GDK.Animation;

namespace Bradario.Fentedex.Model;

public abstract class Mob
{
    protected Mob()
    {
        Status = MobStatus.None;
        Statistics = StatisticCollection.Empty;
        EquippedWeapon = Weapon.Empty;
        Armors = Armors.Empty;
        CurrentClass = Class.Empty;
        OtherClasses = Classes.Empty;
        Race = Race.Empty;
        Bag = Bag.Empty;
        Modifiers = Modifiers.Empty;
    }

    /// <summary>
    /// Holds the animation that UpdateAnimation ticks and Draw renders; only SetAnimations and
    /// ChangeAnimation assign it.
    /// </summary>
    private AnimatedImage CurrentAnimation { get; set; }

    public bool IsEmpty { get { return Name == string.Empty; } }

    public string Name { get; set; }

    public MobStatus Status { get; set; }

    public int Level { get; set; }

    public StatisticCollection Statistics { get; set; }

    public int HP { get; set; }

    public int MaxHP { get; set; }

    public int MP { get; set; }

    public int MaxMP { get; set; }

    public int Experience { get; set; }

    public int Gold { get; set; }

    public Weapon EquippedWeapon { get; set; }

    public Armors Armors { get; set; }

    public Class CurrentClass { get; set; }

    public Classes OtherClasses { get; set; }

    public Race Race { get; set; }

    public Bag Bag { get; set; }

    public Modifiers Modifiers { get; set; }

    public Dictionary<MobAnimationType, AnimatedImage> Animations { get; set; }

    public MobAnimationType DefaultAnimationType { get; set; }

    public MobAnimationType CurrentAnimationType { get; set; }

    public Modifiers ApplyModifiers(Modifiers modifiers)
    {
        return Modifiers.Combine(modifiers);
    }

    public void SetAnimations(Dictionary<MobAnimationType, AnimatedImage> animations, MobAnimationType defaultAnimationType)
    {
        Animations = animations;
        DefaultAnimationType = defaultAnimationType;
        CurrentAnimationType = defaultAnimationType;
        // Uses the indexer directly, so a dictionary without the default type throws here.
        CurrentAnimation = animations[defaultAnimationType];
    }

    public void ChangeAnimation(MobAnimationType newAnimationType)
    {
        // An unknown type falls back to the default, and the chosen animation restarts even when
        // it was already playing.
        CurrentAnimationType = Animations.ContainsKey(newAnimationType) ? newAnimationType : DefaultAnimationType;
        CurrentAnimation = Animations[CurrentAnimationType];
        CurrentAnimation.Restart();
    }

    public void UpdateAnimation()
    {
        CurrentAnimation.Tick();
    }

    public void Draw(SpriteBatch spriteBatch, Point location, bool flipHorizontally)
    {
        CurrentAnimation.Draw(spriteBatch, location, flipHorizontally);
    }
}
