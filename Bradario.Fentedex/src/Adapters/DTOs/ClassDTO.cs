/*
 * Serializable record of a character class: description, parent class name, base HP and MP, a
 * statistics array and requirements.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	using System.Collections.Generic;

	using Constants;

	using Model;

	public sealed class ClassDTO : DTO
	{
		/// <summary>
		/// Starts Requirements as an empty list rather than null.
		/// </summary>
		public ClassDTO()
		{
			Requirements = new List<Requirement>();
		}

		public override DTOType DTOType
		{
			get { return DTOType.Class; }
		}

		public string      Description      { get; set; }

		public string      ParentClassName  { get; set; }

		public int         HP               { get; set; }

		public int         MP               { get; set; }

		public int[]       Statistics       { get; set; }

		public List<Requirement> Requirements { get; set; }
	}
}
