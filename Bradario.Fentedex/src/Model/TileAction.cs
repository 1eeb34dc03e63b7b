/*
 * Defines the actions a tile can carry: move by direction and amount, move to coordinates, wait,
 * show a text script and step. Each subclass sets its Type and CausesBreak in its parameterless
 * constructor and exposes its settings as a Parameters list. FromTileAction rebuilds an action
 * from another action's Type and Parameters. Clone copies a subclass's properties directly, and
 * CreateTileActionFromType makes a blank action of a given type.
 */
using System;
using System.Collections.Generic;
using Bradario.Fentedex.Constants;
using Bradario.Common.Adapters;
using Direction = Bradario.Common.Constants.Direction;

namespace Bradario.Fentedex.Model
{
    public abstract class TileAction
    {
        /// <summary>
        /// Each override builds a new instance through the parameterless constructor, so the copy's
        /// CausesBreak comes from that constructor, not from this instance.
        /// </summary>
        public abstract TileAction Clone();

        /// <summary>
        /// The base type is None, so IsEmpty stays true until a subclass constructor overwrites
        /// Type.
        /// </summary>
        public TileAction() => Type = TileActionType.None;

        #region Public Properties

        public TileActionType Type { get; protected set; }

        public Boolean CausesBreak { get; set; }

        /// <summary>
        /// The base getter is never assigned and returns null; each subclass here builds a new list
        /// on every read, so editing the returned list changes nothing.
        /// </summary>
        public virtual List<Object> Parameters { get; }

        public Boolean IsEmpty => Type == TileActionType.None;

        public virtual String Description => "None";
        #endregion
        #region Static Properties

        /// <summary>
        /// Returns null for None or any type not listed, so callers must handle a missing
        /// action.
        /// </summary>
        public static TileAction CreateTileActionFromType(TileActionType tileActionType)
        {
            TileAction newTileAction = null;
            // Each action comes from its parameterless constructor, so its settings are zero or
            // null; a ShowText action, for example, has no script.
            switch (tileActionType)
            {
                case TileActionType.Move:
                    newTileAction = new MoveTileAction();
                    break;
                case TileActionType.MoveTo:
                    newTileAction = new MoveToTileAction();
                    break;
                case TileActionType.Wait:
                    newTileAction = new WaitTileAction();
                    break;
                case TileActionType.ShowText:
                    newTileAction = new ShowTextTileAction();
                    break;
                case TileActionType.Step:
                    newTileAction = new StepTileAction();
                    break;
            }
            return newTileAction;
        }

        /// <summary>
        /// Returns null for a null source, for a type without a case, or when the parameter count
        /// doesn't match. Values are converted by the ToEnum and ToInt adapter extensions. For
        /// example, a Move source with Parameters {d, 3} gives a MoveTileAction with Direction
        /// converted from d and Amount 3.
        /// </summary>
        public static TileAction FromTileAction(TileAction other)
        {
            TileAction tileAction = null;
            if (other != null)
            {
                switch (other.Type)
                {
                    case TileActionType.Move:
                        if (other.Parameters.Count == 2)
                        {
                            // Move stores Direction as its Int32 value, so it is converted back to
                            // the enum here.
                            tileAction = new MoveTileAction { Direction = other.Parameters[0].ToEnum<Direction>(), Amount = other.Parameters[1].ToInt() };
                        }
                        break;
                    case TileActionType.MoveTo:
                        if (other.Parameters.Count == 2)
                        {
                            tileAction = new MoveToTileAction { NewX = other.Parameters[0].ToInt(), NewY = other.Parameters[1].ToInt() };
                        }
                        break;
                    case TileActionType.Wait:
                        if (other.Parameters.Count == 1)
                        {
                            tileAction = new WaitTileAction { Duration = other.Parameters[0].ToInt() };
                        }
                        break;
                    // The script is taken from the other action, since Parameters holds only its
                    // ID. A missing, null or empty second parameter gives a character delay of 0.
                    case TileActionType.ShowText:
                        // If the source isn't a ShowTextTileAction, the cast gives null and the
                        // new action has no script.
                        if (other.Parameters.Count >= 1)
                        {
                            tileAction = new ShowTextTileAction
                            {
                                TextScript = (other as ShowTextTileAction)?.TextScript?.Clone(),
                                CharacterDelay = other.Parameters.Count > 1 && other.Parameters[1] != null && !String.IsNullOrEmpty(ObjectAdapter.ToString(other.Parameters[1])) ? other.Parameters[1].ToInt() : 0
                            };
                        }
                        break;
                }
            }

            return tileAction;
        }

        #endregion
    }

	/// <summary>
	/// Parameters lists the direction as Int32 and then Amount, the order FromTileAction reads
	/// back; both move actions set CausesBreak to false.
	/// </summary>
	public class MoveTileAction : TileAction
	{
		#region Constructors

		public MoveTileAction()
		{
			Type = TileActionType.Move;
			CausesBreak = false;
		}

		/// <summary>
		/// Chains to the parameterless constructor so Type and CausesBreak are set before the
		/// values.
		/// </summary>
		public MoveTileAction(Direction direction, Int32 amount) : this()
		{
			Direction = direction;
			Amount = amount;
		}

		#endregion
		#region Public Properties

		public Direction Direction { get; set; }

		public Int32 Amount { get; set; }

		public override String Description => $"Move {Direction.ToString()} {Amount}";

        public override List<object> Parameters => new List<Object> { (Int32)Direction, Amount };

        #endregion

		#region Public Methods

		public override TileAction Clone() => new MoveTileAction { Direction = Direction, Amount = Amount };

		#endregion
	}

	/// <summary>
	/// Parameters is {NewX, NewY}, in the same order FromTileAction reads them back.
	/// </summary>
	public class MoveToTileAction : TileAction
	{
		#region Constructors

		public MoveToTileAction()
		{
			Type = TileActionType.MoveTo;
			CausesBreak = false;
		}

		public MoveToTileAction(Int32 newX, Int32 newY) : this()
		{
			NewX = newX;
			NewY = newY;
		}

		#endregion
		#region Public Properties

		public Int32 NewX { get; set; }

		public Int32 NewY { get; set; }
		
		public override String Description => $"Move to ({NewX},{NewY})";

        public override List<object> Parameters => new List<Object> { NewX, NewY };

        #endregion

		#region Public Methods

		public override TileAction Clone() => new MoveToTileAction { NewX = NewX, NewY = NewY };

		#endregion
	}

	/// <summary>
	/// CausesBreak is true here, as for Step and Wait.
	/// </summary>
	public class ShowTextTileAction : TileAction
	{
		#region Constructors

		public ShowTextTileAction()
		{
			Type = TileActionType.ShowText;
			CausesBreak = true;
		}

		#endregion
		#region Public Properties

		public TextScript TextScript { get; set; }

		public Int32 CharacterDelay { get; set; }
		
		/// <summary>
		/// Shows "None" when there is no script or the script's name is null.
		/// </summary>
		public override String Description => $"Show TextScript \"{TextScript?.Name ?? "None"}\"";

        /// <summary>
        /// Holds the script ID (Guid.Empty for none) rather than the script, plus the delay, so it
        /// can be stored without embedding the text.
        /// </summary>
        public override List<object> Parameters => new List<Object> { TextScript?.ID ?? Guid.Empty, CharacterDelay };

        #endregion

		#region Public Methods

		/// <summary>
		/// The script is copied through TextScript.Clone, so editing the copy's script leaves the
		/// original unchanged.
		/// </summary>
		public override TileAction Clone() => new ShowTextTileAction { TextScript = TextScript?.Clone(), CharacterDelay = CharacterDelay };
        
		#endregion
	}

	/// <summary>
	/// Step has no case in FromTileAction, so that method never produces it.
	/// </summary>
	public class StepTileAction : TileAction
	{
		#region Constructors

		public StepTileAction()
		{
			Type = TileActionType.Step;
			CausesBreak = true;
		}

		public StepTileAction(Direction direction) : this()
		{
			Direction = direction;
		}

		#endregion
		#region Public Properties

		public Direction Direction { get; set; }
		
		public override String Description => $"Step {Direction.ToString()}";

        /// <summary>
        /// Holds only the direction, as its Int32 value.
        /// </summary>
        public override List<object> Parameters => new List<Object> { (Int32)Direction };

        #endregion

		#region Public Methods

		public override TileAction Clone() => new StepTileAction { Direction = Direction };

		#endregion
	}

	public class WaitTileAction : TileAction
	{
		#region Constructors

		public WaitTileAction()
		{
			Type = TileActionType.Wait;
			CausesBreak = true;
		}

		public WaitTileAction(Int32 duration) : this()
		{
			Duration = duration;
		}

		#endregion
		#region Public Properties

		public Int32 Duration { get; set; }

        /// <summary>
        /// Divides Duration by 30 and rounds to one decimal, so 45 shows as "Wait for 1.5 seconds".
        /// </summary>
        public override String Description => $"Wait for {Duration / 30f:F1} seconds";

        public override List<object> Parameters => new List<Object> { Duration };

        #endregion

		#region Public Methods

		public override TileAction Clone() => new WaitTileAction { Duration = Duration };

		#endregion
	}
}
