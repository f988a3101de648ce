using System;
using System.Security.Cryptography;
using System.Text;

namespace Renlaza.LIC.Business.Util
{
	/// <summary>
	/// Turns a product version into the product pass the native calls take: a hex digest of the
	/// version text, so each version has its own pass and the same version always the same one.
	/// </summary>
	public static class LicensingUtility
	{
		public static string GetProductPass(string productversion)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(productversion)));
		}
	}
}
