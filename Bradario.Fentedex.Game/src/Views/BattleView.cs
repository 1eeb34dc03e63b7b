/*
 * Holds the two sides of a battle as one Combatants list, built once from the friend and enemy Mob
 * lists passed in. Activate and Deactivate only toggle IsActive.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Bradario.Framework.GDK.Architecture;
using Bradario.Framework.GDK.Constants;
using Bradario.Framework.GDK.Controls;
using Bradario.Framework.GDK.Extensions;
using Bradario.Fentedex.Model;

namespace Bradario.Fentedex.Game.Views
{
    public class BattleView : View
    {
        /// <summary>
        /// The parameterless constructor is private, so every BattleView is built with both lists.
        /// </summary>
        private BattleView() {}
        public BattleView(IList<Mob> friends, IList<Mob> enemies)
        {
            // Friends are added before enemies, so indexes below friends.Count are player-side
            // combatants.
            Combatants = new Combatants(friends, enemies);
        }

        private Combatants Combatants { get; set; }
        private int BattleExperience { get; set; }

        public override void Activate()
        {
            IsActive = true;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }

        public override void Update(GameTime gameTime, IList<KeyType> pressedKeys, IList<KeyType> releasedKeys)
        {
        }

        public override void Deactivate()
        {
            IsActive = false;
        }
    }
}
