namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Return codes of the account partner, URL reference and product operation modules.
	/// </summary>
	public enum AMBReturnCodes
	{
		AMB_RETURN_CODE_FUNCTION_SUCCEEDED = 0,
		AMB_RETURN_CODE_FUNCTION_FAILED = 1,
		/// <summary>
		/// Initial value: the function has not run yet.
		/// </summary>
		AMB_RETURN_CODE_FUNCTION_NETREADY = 2
	}

	/// <summary>
	/// Return values of the product and order reading modules; 0 is the value they start with.
	/// </summary>
	public enum Messages
	{
		MSG_OK = 0,
		MSG_DATABASE_ERROR = 1
	}

	/// <summary>
	/// Log priorities passed to MicroCoreModule.WriteError (1 is the highest).
	/// </summary>
	public enum GeneralEnum
	{
		GLOBAL_ERROR = 1
	}
}
