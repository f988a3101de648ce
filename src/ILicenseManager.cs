/*
 * Declares the licensing jobs: making a CD key from one entrance key or from a list, setting and
 * checking a licence either in a traditional form or by serial and entrance key, and a cypher with
 * its inverse.
 */
using System.Collections.Generic;
using Renlaza.LIC.Common.Entities;

namespace Renlaza.LIC.Common.Interfaces
{
	/// <summary>
	/// The licensing jobs a caller uses; LicenseManager implements it.
	/// </summary>
	public interface ILicenseManager
	{
		string TraditionalGetCDKey(string EntranceKey, string productversion);
		string GetCDKey(List<InfoEntranceKey> infoentrancekeys, string productversion);
		void TraditionalSetLicenese(int productID, string serial, string productpass, string CDKey);
		string SetLicense(int productID, string serial, string productpass, string EntranceKey);
		TraditionalInfoLicense TraditionalCheckLicense(int productID, string productpass);
		TraditionalInfoLicense CheckLicense(int ProductID, string productversion, string serial, string EntranceKey);
		/// <summary>
		/// DeCypher must be given the same key that Cypher was given.
		/// </summary>
		string Cypher(string RegularString, string publickey);
		string DeCypher(string CypheredString, string publickey);
	}
}
