/*
 * Serializable text script: an ID string and its Content, alongside the inherited Name.
 */
namespace Bradario.Fentedex.Adapters.DTOs
{
	public class TextScriptDTO : DTO
	{
		public override DTOType DTOType
		{
			get { return DTOType.TextScript; }
		}

		public string ID      { get; set; }

		public string Content { get; set; }
	}
}
