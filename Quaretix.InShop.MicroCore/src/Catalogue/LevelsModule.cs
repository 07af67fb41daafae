/*
 * Groups four level submodules behind properties that build each one on first read, passing in the
 * MicroCore instance this module got in its constructor. Each instance is cached in a private
 * field and reused on later reads. ReleaseSubModuls sets every field back to null, so the next
 * read of a property builds a new instance.
 */
namespace Quaretix.InShop.MicroCore.Catalogue
{
    public class LevelsModule : BaseModule
    {

        #region Modulove promenne
        /// <summary>
        /// Stays null until the Level property is first read, and goes back to null in
        /// ReleaseSubModuls; the other three fields follow the same rule.
        /// </summary>
        private Levels.LevelModule _Level; 
        private Levels.LevelBasicRequestsModule _LevelBasicRequests; 
        private Levels.LevelPropertyRefinementModule _LevelPropertyRefinement; 
        private Levels.LevelRequestsModule _LevelRequests; 


        public Levels.LevelModule Level
        {
            get
            {
                // Creation waits until the first read; later reads return this same instance until
                // the fields are released.
                if (_Level == null) _Level = new Levels.LevelModule(_MicroCore);
                return _Level;
            }
        }

        public Levels.LevelBasicRequestsModule LevelBasicRequests
        {
            get
            {
                if (_LevelBasicRequests == null) _LevelBasicRequests = new Levels.LevelBasicRequestsModule(_MicroCore);
                return _LevelBasicRequests;
            }
        }

        public Levels.LevelPropertyRefinementModule LevelPropertyRefinement
        {
            get
            {
                if (_LevelPropertyRefinement == null) _LevelPropertyRefinement = new Levels.LevelPropertyRefinementModule(_MicroCore);
                return _LevelPropertyRefinement;
            }
        }

        public Levels.LevelRequestsModule LevelRequests
        {
            get
            {
                if (_LevelRequests == null) _LevelRequests = new Levels.LevelRequestsModule(_MicroCore);
                return _LevelRequests;
            }
        }
        #endregion

        public LevelsModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        {
        }

        /// <summary>
        /// Clearing a field does not dispose anything. A caller still holding a submodule it
        /// fetched earlier keeps using that old instance, while new reads through the properties
        /// get fresh ones.
        /// </summary>
        public void ReleaseSubModuls()
        {
            if (_Level != null) _Level = null;
            if (_LevelBasicRequests != null) _LevelBasicRequests = null;
            if (_LevelPropertyRefinement != null) _LevelPropertyRefinement = null;
            if (_LevelRequests != null) _LevelRequests = null;

        }
    }
}
