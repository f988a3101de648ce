/*
 * Runs each licensing job once from the command line and prints its result or its refusal. Main
 * reads the arguments, builds one LicenseManager and sends every call through Show, which turns a
 * LicensingException into a printed line instead of ending the run. Two results feed later calls:
 * the CD key goes into the traditional set, and the cypher text goes into DeCypher.
 */
using System;
using System.Collections.Generic;
using Renlaza.LIC.Business.Rules;
using Renlaza.LIC.Business.Util;
using Renlaza.LIC.Common.Entities;

namespace Renlaza.LIC.Example
{
	/// <summary>
	/// Calls each job of the library once.
	/// Arguments: product version, serial, a text, a key, then one or more entrance keys.
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			// Five arguments is the minimum because index 4 holds the first entrance key; any
			// further arguments only join the list.
			if (args.Length < 5)
			{
				Console.WriteLine("usage: Example <product version> <serial> <text> <key> <entrance key>...");
				return;
			}
			string productversion = args[0];
			string serial = args[1];
			string entrancekey = args[4];
			int productID = 1;
			LicenseManager manager = new LicenseManager();

			List<InfoEntranceKey> entrancekeys = new List<InfoEntranceKey>();
			// The loop starts at 4, so the list always holds the single entrance key first: for
			// 2.0 SER-1 hello secret KEY-A KEY-B the list is KEY-A, KEY-B.
			for (int i = 4; i < args.Length; i++)
			{
				InfoEntranceKey key = new InfoEntranceKey();
				key.EntranceKey = args[i];
				entrancekeys.Add(key);
			}

			string cdkey = Show("CD key", delegate { return manager.TraditionalGetCDKey(entrancekey, productversion); });
			Show("CD key of the list", delegate { return manager.GetCDKey(entrancekeys, productversion); });
			// If the CD key call was refused, Show returned an empty string, and that empty string
			// is what is passed here.
			Show("Traditional set license", delegate { manager.TraditionalSetLicenese(productID, serial, productversion, cdkey); return "done"; });
			Show("Set license", delegate { return "timestamp " + manager.SetLicense(productID, serial, productversion, entrancekey); });
			Show("Traditional check license", delegate { return Describe(manager.TraditionalCheckLicense(productID, productversion)); });
			Show("Check license", delegate { return Describe(manager.CheckLicense(productID, productversion, serial, entrancekey)); });
			string cyphered = Show("Cypher", delegate { return manager.Cypher(args[2], args[3]); });
			Show("DeCypher", delegate { return manager.DeCypher(cyphered, args[3]); });
		}

		/// <summary>
		/// Only LicensingException is caught; any other exception leaves Main.
		/// </summary>
		private static string Show(string label, Func<string> call)
		{
			try
			{
				string result = call();
				Console.WriteLine(label + ": " + result);
				return result;
			}
			catch (LicensingException ex)
			{
				Console.WriteLine(label + ": " + ex.Message + ", code " + ex.Code);
				return string.Empty;
			}
		}

		private static string Describe(TraditionalInfoLicense license)
		{
			return "days of use " + license.Daysofuse + " of " + license.Authorizeddays + ", product type " + license.Producttype + ", serial type " + license.Serialtype;
		}
	}
}
