using System;

namespace Renlaza.LIC.Business.Util
{
	/// <summary>
	/// Thrown by BaseLibManager when a native call fails: the message names the failing job and
	/// Code keeps the code it was given.
	/// </summary>
	public class LicensingException : Exception
	{
		public LicensingException(string message, int code) : base(message)
		{
			Code = code;
		}

		public int Code { get; private set; }
	}
}
