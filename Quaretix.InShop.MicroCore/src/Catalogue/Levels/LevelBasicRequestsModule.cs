/*
 * Level module bound to the shared MicroCore instance. Its one private update method returns the
 * FAILED code and does nothing else.
 */
namespace Quaretix.InShop.MicroCore.Catalogue.Levels
{
    public class LevelBasicRequestsModule : BaseModule
    {
        public LevelBasicRequestsModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        {
        }

        private int UpdateLevelRequest()
        {
            int outResult = (int)RESULT_STATE.FAILED;

            return outResult;
        }
    }
}
