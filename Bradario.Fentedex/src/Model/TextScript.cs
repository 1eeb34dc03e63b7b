/*
 * A named block of text content with an optional Guid ID; Empty gives a fresh placeholder named
 * "None", and Clone copies all three values.
 */
using System;

namespace Bradario.Fentedex.Model
{
	public class TextScript
	{
		#region Public Properties

		public static TextScript Empty => new TextScript { ID = Guid.Empty, Name = "None", Content = String.Empty };

		public Guid? ID { get; set; }
	
		public String Name { get; set; }
	
		public String Content { get; set; }

		#endregion
		#region Public Methods

		public TextScript Clone() => new TextScript { ID = ID, Name = Name, Content = Content };

		#endregion
	}
}
