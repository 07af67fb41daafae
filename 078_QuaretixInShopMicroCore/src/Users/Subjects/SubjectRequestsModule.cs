using System.Data.SqlClient;	// For parameter patterns...

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Users.ISObjects;
using Quaretix.InShop.MicroCore.Users.Addresses;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary> Summary description for SubjectModule. </summary>
	public class SubjectRequestsModule : BaseModule
	{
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
