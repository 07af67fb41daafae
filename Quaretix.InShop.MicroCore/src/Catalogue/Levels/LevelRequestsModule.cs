/*
 * Level request module bound to the shared MicroCore instance through the base constructor. Its
 * three private helpers each return the FAILED result code. ReadLevelNumberOfProductsRequest
 * leaves outCount as the caller passed it.
 */
namespace Quaretix.InShop.MicroCore.Catalogue.Levels
{
    public class LevelRequestsModule : BaseModule
    {
        public LevelRequestsModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
		{
		}

        private int AddURLReferenceToLevelRequest()
        {
            int outResult = (int)RESULT_STATE.FAILED;

            return outResult;
        }

        private int AddLangAttrsToLevelRequest()
        {
            int outResult = (int)RESULT_STATE.FAILED;  

            return outResult;
        }

        private int ReadLevelNumberOfProductsRequest (int inpLevelID, ref int outCount)
        {
            int outResult = (int)RESULT_STATE.FAILED;


            return outResult;
        }
	}
}
