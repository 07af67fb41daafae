namespace Quaretix.InShop.DataExchange{
	using System;

	/// <summary>
	/// The exchange type named by the caller has no node in the exchange configuration file.
	/// </summary>
	public class EExchangeTypeNotFound : System.Exception
	{
		public EExchangeTypeNotFound() : base("Exchange type not found in the exchange configuration.") {}
	}

	/// <summary>
	/// The exchange configuration could not be loaded; the cause is the inner exception.
	/// </summary>
	public class ELoadExchangeCfg : System.Exception
	{
		public ELoadExchangeCfg(Exception exception) : base("Exchange configuration could not be loaded: " + exception.Message, exception) {}
	}

	/// <summary>
	/// The configuration names an ISObject type the database does not know.
	/// </summary>
	public class EISObjectTypeNotExists : System.Exception
	{
		public EISObjectTypeNotExists(String isObjectType) : base(String.Format("ISObject type {0} not exists!", isObjectType)) {}
	}

	/// <summary>
	/// The pre-import method of an import configuration could not be found or failed.
	/// </summary>
	public class EPreImportMethodFailed : System.Exception
	{
		public EPreImportMethodFailed(String message) : base(message) {}
		public EPreImportMethodFailed(String message, Exception exception) : base(message, exception) {}
	}

	/// <summary>
	/// The export was asked for an exchange mode it does not handle.
	/// </summary>
	public class EEXchangeModeNotSupported : System.Exception
	{
		public EEXchangeModeNotSupported() : base("Exchange mode not supported.") {}
	}

	/// <summary>
	/// The XSL transformation of imported data could not be prepared or failed.
	/// </summary>
	public class ETransformDataFailed : System.Exception
	{
		public ETransformDataFailed(String message) : base(message) {}
		public ETransformDataFailed(String message, Exception exception) : base(message, exception) {}
	}

	/// <summary>
	/// The CSV definition is inconsistent (a refer field that leads nowhere).
	/// </summary>
	public class ECSVReadConfig : System.Exception
	{
		public ECSVReadConfig(String message) : base(message) {}
	}
}
