using System.Data.Odbc;
using System.Data.OleDb;

namespace RalsaRel {
	/// <summary>
	/// The numeric values 0 and 1 are fixed; keep them if they are stored or compared as numbers.
	/// </summary>
	internal enum ConversionDirection { I3toI4 = 0, I4toI3 = 1 }	// direccion de la conversion (I3 -> I4 / I4 -> I3)
}	// namespace
