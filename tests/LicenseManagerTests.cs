/*
 * Checks LicenseManager through its interface with xUnit. CD keys must be stable and must change
 * with the entrance key, the version or any list entry. Empty input must be refused with code 0,
 * the four licence calls must be refused with code -1, and cypher text must decode only with its
 * own key.
 */
using System.Collections.Generic;
using Renlaza.LIC.Business.Rules;
using Renlaza.LIC.Business.Util;
using Renlaza.LIC.Common.Entities;
using Renlaza.LIC.Common.Interfaces;
using Xunit;

namespace Renlaza.LIC.Tests
{
	public class LicenseManagerTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so each test gets its own manager.
		/// </summary>
		private ILicenseManager manager = new LicenseManager();

		/// <summary>
		/// Called with no arguments it returns an empty list, which the refusal test needs.
		/// </summary>
		private static List<InfoEntranceKey> Keys(params string[] entrancekeys)
		{
			List<InfoEntranceKey> list = new List<InfoEntranceKey>();
			foreach (string entrancekey in entrancekeys)
			{
				InfoEntranceKey key = new InfoEntranceKey();
				key.EntranceKey = entrancekey;
				list.Add(key);
			}
			return list;
		}

		[Fact]
		public void CDKeyDependsOnEntranceKeyAndVersion()
		{
			string cdkey = manager.TraditionalGetCDKey("KEY-A", "2.0");

			Assert.NotEmpty(cdkey);
			// The same inputs given twice must produce the same key, so the key cannot be random.
			Assert.Equal(cdkey, manager.TraditionalGetCDKey("KEY-A", "2.0"));
			Assert.NotEqual(cdkey, manager.TraditionalGetCDKey("KEY-B", "2.0"));
			Assert.NotEqual(cdkey, manager.TraditionalGetCDKey("KEY-A", "3.0"));
		}

		[Fact]
		public void CDKeyOfListDependsOnEveryEntry()
		{
			Assert.NotEqual(manager.GetCDKey(Keys("KEY-A", "KEY-B"), "2.0"), manager.GetCDKey(Keys("KEY-A", "KEY-C"), "2.0"));
		}

		[Fact]
		public void EmptyEntranceKeyIsRefusedWithCodeZero()
		{
			LicensingException single = Assert.Throws<LicensingException>(() => manager.TraditionalGetCDKey("", "2.0"));
			LicensingException list = Assert.Throws<LicensingException>(() => manager.GetCDKey(Keys(), "2.0"));

			Assert.Equal("Cd-KeyGenErrors", single.Message);
			Assert.Equal(0, single.Code);
			Assert.Equal("Cd-KeyGenErrors", list.Message);
			Assert.Equal(0, list.Code);
		}

		[Fact]
		public void LicenceCallsAreRefusedWithTheNativeCode()
		{
			// In the test run each licence call fails, and the traditional and entrance-key forms
			// of a job share one message.
			LicensingException traditionalSet = Assert.Throws<LicensingException>(() => manager.TraditionalSetLicenese(1, "SER-1", "2.0", "CDKEY"));
			LicensingException set = Assert.Throws<LicensingException>(() => manager.SetLicense(1, "SER-1", "2.0", "KEY-A"));
			LicensingException traditionalCheck = Assert.Throws<LicensingException>(() => manager.TraditionalCheckLicense(1, "2.0"));
			LicensingException check = Assert.Throws<LicensingException>(() => manager.CheckLicense(1, "2.0", "SER-1", "KEY-A"));

			Assert.Equal("SetLicenseErrors", traditionalSet.Message);
			Assert.Equal(-1, traditionalSet.Code);
			Assert.Equal("SetLicenseErrors", set.Message);
			Assert.Equal(-1, set.Code);
			Assert.Equal("CheckLicenseErrors", traditionalCheck.Message);
			Assert.Equal(-1, traditionalCheck.Code);
			Assert.Equal("CheckLicenseErrors", check.Message);
			Assert.Equal(-1, check.Code);
		}

		[Fact]
		public void CypherRoundTripsOnlyWithTheSameKey()
		{
			string cyphered = manager.Cypher("hola mundo", "clave");

			Assert.NotEqual("hola mundo", cyphered);
			Assert.Equal("hola mundo", manager.DeCypher(cyphered, "clave"));
			// A wrong key must not give back the plain text.
			Assert.NotEqual("hola mundo", manager.DeCypher(cyphered, "otra"));
		}
	}
}
