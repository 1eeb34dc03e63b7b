/*
 * A weapon's name, price, damage figures, type, material and modifiers, all set only inside the
 * class or its subclasses. GetDamage returns BaseDamage plus a random part, and GetFullDamage
 * returns BaseDamage plus the whole DamageVariant.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using Bradario.Fentedex.Constants;

namespace Bradario.Fentedex.Model
{
	public class Weapon
	{
		#region Fields
		private Random _rand;
		#endregion
		#region Constructors

		protected Weapon()
		{
			Type = WeaponType.None;
			_rand = new Random();
			Modifiers = Modifiers.Empty;
		}

		#endregion
		#region Public Properties

		public static Weapon Empty => new Weapon();

		public Boolean IsEmpty => Type == WeaponType.None;

		public Boolean IsStackable { get; protected set; }

		public String Name { get; protected set; }
		
		public String Description { get; private set; }

		public Int32 BasePrice { get; protected set; }

		public Int32 BaseDamage { get; protected set; }

		public Int32 DamageVariant { get; protected set; }

		public WeaponType Type { get; protected set; }

		public MaterialType Material { get; protected set; }

		public Modifiers Modifiers { get; protected set; }

		#endregion

		#region Public Methods

		public Modifiers ApplyModifiers(Modifiers modifiers) => Modifiers.Combine(modifiers);

		/// <summary>
		/// Random.Next(DamageVariant) yields 0 to DamageVariant−1, so base 5 and variant 3 give 5,
		/// 6 or 7, while GetFullDamage gives 8. A variant of 0 adds nothing, and a negative variant
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public Int32 GetDamage(Mob holder) => BaseDamage + _rand.Next(DamageVariant);

        public Int32 GetFullDamage(Mob holder) => BaseDamage +  DamageVariant;
		#endregion
    }
}
