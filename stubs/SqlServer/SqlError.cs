// Stand-in for Microsoft SQL Server: an error as SQL Server reports it (number, severity, state,
// message), sent to the client as a TDS ERROR token, which SqlClient turns into a SqlException.
using System;

namespace SqlServerStandIn
{
	sealed class SqlError : Exception
	{
		public readonly int Number;
		public readonly byte Class;
		public byte State = 1;
		public string Procedure = string.Empty;
		public int Line = 1;
		/// <summary>Set once the error has been written to the client.</summary>
		public bool Reported;

		public SqlError(int number, byte severity, string message)
			: base(message)
		{
			Number = number;
			Class = severity;
		}

		public static SqlError NotSupported(string what)
		{
			return new SqlError(40000, 16, "The SQL Server stand-in does not support " + what + ".");
		}
	}
}
