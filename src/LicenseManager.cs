/*
 * Implements ILicenseManager by forwarding every call unchanged to the static BaseLibManager. The
 * class holds no state and adds no checks of its own, so exceptions such as LicensingException
 * reach the caller as thrown.
 */
using System.Collections.Generic;
using Renlaza.LIC.Common.Interfaces;
using Renlaza.LIC.Common.Entities;

namespace Renlaza.LIC.Business.Rules
{
	public class LicenseManager : ILicenseManager
	{
		public LicenseManager()
		{
		}

        #region traditional metodos
		public string TraditionalGetCDKey(string EntranceKey, string productversion)
		{
			return BaseLibManager.TraditionalGetComputerCDKEY(EntranceKey, productversion);
		}
        public string GetCDKey(List<Renlaza.LIC.Common.Entities.InfoEntranceKey> infoentrancekeys, string productversion)
        {
            return BaseLibManager.GetComputerCDKEY(infoentrancekeys, productversion);
        }

        /// <summary>
        /// The argument named productpass is passed on as the product version, which BaseLibManager
        /// turns into a password through GetProductPass.
        /// </summary>
        public void TraditionalSetLicenese(int productID, string serial, string productpass, string CDKey)
        {
            BaseLibManager.TraditionalSetLicense(productID, serial, productpass, CDKey);
        }
		/// <summary>
		/// Returns the timestamp text written by the native set call. Here too productpass fills
		/// the productversion parameter.
		/// </summary>
		public string SetLicense(int productID, string serial, string productpass, string EntranceKey)
		{
            return  BaseLibManager.SetLicense(productID, serial, productpass, EntranceKey);
		}
		/// <summary>
		/// As above, productpass fills the productversion parameter.
		/// </summary>
		public TraditionalInfoLicense TraditionalCheckLicense(int productID, string productpass)
		{
			return BaseLibManager.TraditionalCheckLicense(productID, productpass);
		}
		public TraditionalInfoLicense CheckLicense(int ProductID, string productversion, string serial, string EntranceKey)
		{
			return   BaseLibManager.CheckLicense(ProductID, productversion, serial, EntranceKey);
		}
		public string Cypher(string RegularString, string publickey)
		{
			return BaseLibManager.Cypher(RegularString, publickey);
		}
		public string DeCypher(string CypheredString, string publickey)
		{
			return BaseLibManager.DeCypher(CypheredString, publickey);
		}
		#endregion
	}
}
