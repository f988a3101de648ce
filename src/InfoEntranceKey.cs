namespace Renlaza.LIC.Common.Entities
{
	/// <summary>
	/// One entry of the entrance-key lists that a CD key is made from.
	/// </summary>
	public class InfoEntranceKey
	{
		public string EntranceKey { get; set; }
	}
}
