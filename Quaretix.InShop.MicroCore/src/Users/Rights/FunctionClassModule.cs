/*
 * Refines the base store-error handling. After the base class works out its result, a SqlException
 * whose message is DuplicatedFunction, compared ignoring case, is reported as DUPLICATEDOBJECT.
 */
using System;
using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Users.Rights
{
	public class FunctionClassModule : BaseModule
	{
        public FunctionClassModule(MicroCoreModule inMicroCoreModule) 
            : base(inMicroCoreModule)
		{
		}

        protected override RESULT_STATE ProcessStoreObjectError(Exception e)
        {
            RESULT_STATE outResult = base.ProcessStoreObjectError(e);

            // The whole message must equal the text; a message that only contains it keeps the
            // base result.
            if (((SqlException)e).Message.ToUpper() == ("DuplicatedFunction".ToUpper()))
                return RESULT_STATE.DUPLICATEDOBJECT;

            return outResult;
        }
    }
}
