using System;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Generic exception that is thrown in case of a security problem (e.g. access of an unauthenticated user)
	/// </summary>
    public class SecurityException : Exception
    {
		/// <summary>
		/// Default constructor
		/// </summary>
        public SecurityException() { }
    }
	/// <summary>
	/// Common exception thrown when an IP address is locked and user used it for a login attempt
	/// </summary>
    public class EIPAddressLocked : SecurityException
    {
		/// <summary>
		/// Default constructor
		/// </summary>
        public EIPAddressLocked():base() { }
	}
	/// <summary>
	/// Common exception thrown when an account is locked and user is trying to login to it.
	/// </summary>
	public class EAccountLocked : SecurityException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public EAccountLocked() : base() { }
	}
}
