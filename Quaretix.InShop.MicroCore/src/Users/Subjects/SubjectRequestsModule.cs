/*
 * Micro-core module for subject requests, built on BaseModule and holding no state of its own;
 * each of its private helpers returns an int error state, which is always 0.
 */
using System.Data.SqlClient;	// For parameter patterns...

using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary> Summary description for SubjectModule. </summary>
	public class SubjectRequestsModule : BaseModule
	{
		/// <summary>
		/// Only forwards the owning MicroCoreModule to the BaseModule constructor.
		/// </summary>
		public SubjectRequestsModule(MicroCoreModule inMicroCoreModule)
		:	base( inMicroCoreModule )
		{	}

		private int AddOptionalFieldToSubjectRequest()
		{
			int errState	= 0;
			return errState;
		}

		private	int	AssignInvoiceAddressToSubjectReq()
		{
			int errState	= 0;
			return errState;
		}

		private	int	AssignContactAddressToSubjectReq()
		{
			int errState	= 0;
			return errState;
		}

		private	int	AssignDeliveryAddressToSubjectReq()
		{
			int errState	= 0;
			return errState;
		}
	}
}
