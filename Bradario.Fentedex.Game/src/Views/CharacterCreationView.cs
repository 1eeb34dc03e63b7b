/*
 * Edits a name and a race chosen from the World's races, then turns those values into a new
 * PartyMember with random HP and MP.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Bradario.Framework.GDK.Model;
using Bradario.Fentedex.Model;
using Bradario.Framework.GDK.Controls.Views;

namespace Bradario.Fentedex.Game.Views
{
    public class CharacterCreationView : EditorView
    {
        private sealed class Defaults
        {
            public static readonly Rectangle Bounds = new Rectangle(50, 50, 400, 300);
            public static readonly Color BackgroundColor = Color.Black;
            public static readonly Color BorderColor = Color.White;
            public static readonly Color TextColor = Color.White;
            public static readonly Color SelectedTextColor = Color.Blue;
        }

        /// <summary>
        /// Edits a name and a race of the world; the one action, CONFIRM, runs onConfirm.
        /// </summary>
        public CharacterCreationView(string title, World world, Action onConfirm)
            : base(Defaults.Bounds, Defaults.BorderColor, Defaults.BackgroundColor, GlobalObjects.Fonts["MenuFont"], Defaults.TextColor,
                  Defaults.SelectedTextColor, title, GetPropertyDefinitions(world), new List<EditorViewAction> { new EditorViewAction("CONFIRM", onConfirm) })
        {
            World = world;
        }

        public World World { get; set; }

        /// <summary>
        /// Static because it is called in the base constructor call, before World is set.
        /// GetCharacter relies on this order: index 0 is the name, and index 1's Value indexes
        /// world.Races, since the choices list the races in that same order.
        /// </summary>
        private static List<PropertyDefinition> GetPropertyDefinitions(World world)
        {
            return new List<PropertyDefinition>
            {
                new PropertyDefinition("Name", string.Empty),
                new PropertyDefinition("Race", 0, world.Races.Select(r => r.Name).ToList())
            };
        }

        public PartyMember GetCharacter()
        {
            // Next(1, 100) excludes 100, so each maximum is 1 to 99. Each current value starts
            // full; for example, a roll of 42 gives HP 42 and MaxHP 42.
            int maxHp = GlobalObjects.Rand.Next(1, 100);
            int maxMp = GlobalObjects.Rand.Next(1, 100);

            return new PartyMember
            {
                Name = Properties[0].Text,
                Race = World.Races[Properties[1].Value],
                HP = maxHp,
                MaxHP = maxHp,
                MP = maxMp,
                MaxMP = maxMp
            };
        }
    }
}
