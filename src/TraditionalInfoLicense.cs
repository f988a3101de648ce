/*
 * Settable data returned by both licence checks; the example prints only days of use, authorised
 * days, product type and serial type.
 */
namespace Renlaza.LIC.Common.Entities
{
	/// <summary>
	/// What both licence checks return.
	/// </summary>
	public class TraditionalInfoLicense
	{
		public int Authorizeddays { get; set; }
		public int Productid { get; set; }
		public int Producttype { get; set; }
		public int Serialtype { get; set; }
		public int Daysofuse { get; set; }
		public int Number { get; set; }
		public string EntranceKey { get; set; }
		public string Optionalparameters { get; set; }
	}
}
