/*
 * Wraps a native licensing library. Each public method copies its string arguments into
 * StringBuilder buffers and calls one exported function of baselibE.dll. It then turns the integer
 * result and the written buffers back into a string or a TraditionalInfoLicense. In every key and
 * license method, the product password given to the native code is derived from the product
 * version through LicensingUtility.GetProductPass. Those methods throw LicensingException on
 * failure: the key builders report code 0, and the set and check methods report the native result.
 * The cipher helpers never inspect the native result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace Renlaza.LIC.Business.Rules
{
public static class BaseLibManager {
		/// <summary>
		/// These externs are private and share names with the public wrappers. Passing
		/// StringBuilder arguments, rather than strings, is what makes overload resolution pick the
		/// native function.
		/// </summary>
		[DllImport("baselibE.dll", EntryPoint = "create_CD_KEY", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 create_CD_KEY(StringBuilder strEntranceKey, StringBuilder strCdKey, StringBuilder strproductPass);
		
		[DllImport("baselibE.dll", EntryPoint = "SetLicense", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 SetLicense(Int32 intProductID, StringBuilder strCdKey, StringBuilder strSerial, StringBuilder strproductPass);

		[DllImport("baselibE.dll", EntryPoint = "CheckLicense", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 CheckLicense(Int32 ProductID, StringBuilder strEntranceKey, out Int32 Day, out Int32 Validity, out Int32 ProductType, out Int32 TypeSerial, out Int32 Number, StringBuilder strOptionalParameters, StringBuilder strproductPass);

		[DllImport("baselibE.dll", EntryPoint = "Cypher", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 Cypher(StringBuilder strToCypher, StringBuilder strPass, StringBuilder strCypher);

		[DllImport("baselibE.dll", EntryPoint = "Decypher", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 Decypher(StringBuilder strToDecypher, StringBuilder strPass, StringBuilder strDecypher);

		[DllImport("baselibE.dll", EntryPoint = "NewCheckLicense", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 NewCheckLicense(Int32 intProductID, StringBuilder strSerial, StringBuilder strEntranceKey,out Int32 intDay, out Int32 intValidity, out Int32 intProductType, out Int32 intTypeSerial,out Int32 intNumber, StringBuilder strOpt, StringBuilder strPass);

		[DllImport("baselibE.dll", EntryPoint = "NewSetLicense", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 NewSetLicense(Int32 intProductID, StringBuilder strEntranceKey, StringBuilder strSerial, StringBuilder strPass, StringBuilder strTimeStamp);
       #region TRADITIONAL METODS
        public static string TraditionalGetComputerCDKEY(string EntranceKey, string productversion)
        {
            string CDKey = string.Empty;

            // Capacity 256 sizes each buffer the native code reads or writes. strCDKey starts
            // empty and receives the generated key.
            StringBuilder strentrancekey = new StringBuilder(EntranceKey, 256);
            StringBuilder strproductpass = new StringBuilder(Renlaza.LIC.Business.Util.LicensingUtility.GetProductPass(productversion), 256);
            StringBuilder strCDKey = new StringBuilder(CDKey, 256);

            int result = create_CD_KEY(strentrancekey, strCDKey, strproductpass);
            // Any result below 1 counts as failure, and the exception carries 0 instead of the
            // native code.
            if (result < 1)
            {
                throw new Util.LicensingException("Cd-KeyGenErrors", 0);
            }

            return strCDKey.ToString();
        }
        /// <summary>
        /// Builds the entrance key from the entries' entrance keys, in list order.
        /// </summary>
        public static string GetComputerCDKEY(List<Renlaza.LIC.Common.Entities.InfoEntranceKey>entrancekeys, string productversion)
        {
            string CDKey = string.Empty;

            // Concat treats null entrance keys as empty, so entries "AB", null and "CD" give
            // "ABCD". An empty list gives an empty key, and a null list throws before the native
            // call.
            StringBuilder strentrancekey = new StringBuilder(string.Concat(entrancekeys.ConvertAll(key => key.EntranceKey)), 256);
            StringBuilder strproductpass = new StringBuilder(Renlaza.LIC.Business.Util.LicensingUtility.GetProductPass(productversion), 256);
            StringBuilder strCDKey = new StringBuilder(CDKey, 256);

            // Same success rule as TraditionalGetComputerCDKEY: a result below 1 throws with code
            // 0.
            int result = create_CD_KEY(strentrancekey, strCDKey, strproductpass);
            if (result < 1)
            {
                throw new Util.LicensingException("Cd-KeyGenErrors", 0);
            }

            return strCDKey.ToString();
        }
        public static void TraditionalSetLicense(Int32 ProductID, string Serial, string productversion, string CdKey)
        {
            StringBuilder strCdKey = new StringBuilder(CdKey, 256);
            StringBuilder strSerial = new StringBuilder(Serial, 256);
            StringBuilder strproductpass = new StringBuilder(Renlaza.LIC.Business.Util.LicensingUtility.GetProductPass(productversion), 256);

            int result = SetLicense(ProductID, strCdKey, strSerial, strproductpass);
            // Zero or a negative result throws with the native code attached. On success nothing
            // is returned.
            if (result <= 0)
            {
                throw new Util.LicensingException("SetLicenseErrors", result);
            }
        }

		public static string SetLicense(Int32 ProductID, string Serial, string productversion, string EntranceKey)
		{
			StringBuilder strentrancekey = new StringBuilder(EntranceKey, 256);
			StringBuilder strSerial = new StringBuilder(Serial, 256);
			StringBuilder strproductpass = new StringBuilder(Renlaza.LIC.Business.Util.LicensingUtility.GetProductPass(productversion), 256);
			// Starts empty. Whatever NewSetLicense writes here becomes the method's return value.
			StringBuilder strTimestamp = new StringBuilder("", 256);

			int result = NewSetLicense(ProductID, strentrancekey, strSerial, strproductpass, strTimestamp);
			// Zero or a negative result throws, passing the native code on.
			if (result <= 0)
			{
				throw new Util.LicensingException("SetLicenseErrors", result);
			}
			return strTimestamp.ToString();
		}
        public static Renlaza.LIC.Common.Entities.TraditionalInfoLicense TraditionalCheckLicense(Int32 ProductID, string productversion)
        {
            Int32 day;
            Int32 validity;
            Int32 productType;
            Int32 typeSerial;
            Int32 number;
            // These two buffers start empty with default capacity. They go to CheckLicense
            // together with the five out integers, and their text is copied into the returned
            // license.
            StringBuilder strOptional = new StringBuilder();
            StringBuilder strentrancekey = new StringBuilder();
            StringBuilder strproductpass = new StringBuilder(Renlaza.LIC.Business.Util.LicensingUtility.GetProductPass(productversion), 256);

            int result = CheckLicense(ProductID, strentrancekey, out day, out validity, out productType, out typeSerial, out number, strOptional, strproductpass);
            // Zero or a negative result throws before any license object is built.
            if (result <= 0)
            {
                throw new Util.LicensingException("CheckLicenseErrors", result);
            }
            Renlaza.LIC.Common.Entities.TraditionalInfoLicense license = new Renlaza.LIC.Common.Entities.TraditionalInfoLicense();
            // The native validity value becomes Authorizeddays, and the day value becomes
            // Daysofuse.
            license.Authorizeddays = validity;
            license.Productid = ProductID;
            license.Producttype = productType;
            license.Serialtype = typeSerial;
            license.Daysofuse = day;
            license.EntranceKey = strentrancekey.ToString();
            license.Optionalparameters = strOptional.ToString();

            return license;
        }
		public static Renlaza.LIC.Common.Entities.TraditionalInfoLicense CheckLicense(Int32 ProductID, string productversion, string serial, string EntranceKey)
		{
			StringBuilder strentrancekey = new StringBuilder(EntranceKey, 256);
			StringBuilder strproductpass = new StringBuilder(Renlaza.LIC.Business.Util.LicensingUtility.GetProductPass(productversion), 256);
			StringBuilder strOptional = new StringBuilder("", 256);
			StringBuilder strSerial = new StringBuilder(serial, 256);

			Int32 day, validity, producttype, typeSerial, number;

			Int32 result = NewCheckLicense(ProductID, strSerial, strentrancekey, out day, out validity, out producttype, out typeSerial, out number, strOptional, strproductpass);
			// Only a negative result throws here, so a result of 0 still produces a license
			// object.
			if (result < 0)
			{
				throw new Util.LicensingException("CheckLicenseErrors", result);
			}
			Renlaza.LIC.Common.Entities.TraditionalInfoLicense license = new Renlaza.LIC.Common.Entities.TraditionalInfoLicense();
			license.Authorizeddays = validity;
			license.Productid = ProductID;
			license.Producttype = typeSerial;
			license.Serialtype = producttype;
			license.Daysofuse = day;
			license.EntranceKey = strentrancekey.ToString();
			license.Optionalparameters = strOptional.ToString();
			// The count returned by the native call is kept in Number, which
			// TraditionalCheckLicense does not set.
			license.Number = number;
			return license;
		}
		#endregion

		#region COMUNES METODOS
		/// <summary>
		/// No product password is involved: the given key goes to the native cipher as is. The
		/// input buffers take their text's default capacity, and the output buffer gets 256.
		/// </summary>
		public static string Cypher(string regularstring, string publickey)
		{
			StringBuilder strRegularString = new StringBuilder(regularstring);
			StringBuilder strPublicKey = new StringBuilder(publickey);
			StringBuilder strCypheredString = new StringBuilder("", 256);

			// An exception from the native call, such as a missing library, is written to the
			// console and swallowed. The caller then gets whatever the output buffer holds, an
			// empty string if nothing was written. The integer result is not checked.
			try
			{
				// StringBuilder arguments select the private extern, so this is not a recursive
				// call to the wrapper.
				Cypher(strRegularString, strPublicKey, strCypheredString);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}

			return strCypheredString.ToString();
		}
		public static string DeCypher(string CypheredString, string publickey)
		{
			StringBuilder strCypheredString;
			StringBuilder strPublicKey;
			StringBuilder strRegularString;

			strCypheredString = new StringBuilder(CypheredString);
			strPublicKey = new StringBuilder(publickey);
			strRegularString = new StringBuilder("", 256);

			// With no try block here, an exception from the native call reaches the caller, and
			// the integer result is not checked.
			Decypher(strCypheredString, strPublicKey, strRegularString);

			return strRegularString.ToString();
		}
		#endregion
	}


}
