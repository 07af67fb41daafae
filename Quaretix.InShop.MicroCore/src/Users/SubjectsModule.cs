/*
 * Groups seven Users.Subjects sub-modules behind lazily created properties. Each getter builds its
 * module with the shared MicroCoreModule on first access and returns that same instance on later
 * reads. ReleaseSubModuls drops all seven references, so the next read of a property creates a
 * fresh instance. Callers that kept an earlier reference go on using the old instance.
 */
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Users.Subjects;


namespace Quaretix.InShop.MicroCore.Users
{
	public class SubjectsModule : BaseModule
	{

        #region Private Fields
        
        private AddressModule _Address;
        private AddressBasicRequestsModule _AddressBasicRequests;
        private CountryModule _Country;
        private CountryVATRateModule _CountryVATRate;
        private SubjectModule _Subject;
        private SubjectRequestsModule _SubjectRequests;
        private FirmModule _Firm;

        #endregion

        #region Properties

        /// <summary>
        /// Each getter follows the same rule. For example, the first read of Address creates an
        /// AddressModule, and later reads return that object until ReleaseSubModuls clears the
        /// field.
        /// </summary>
        public AddressModule Address
        {
            get
            {
                if (_Address == null)
                    _Address = new AddressModule(_MicroCore);

                return _Address;
            }
        }
		public AddressBasicRequestsModule AddressBasicRequests
		{
			get
			{
				if(_AddressBasicRequests == null)
					_AddressBasicRequests = new AddressBasicRequestsModule(_MicroCore);

				return _AddressBasicRequests;
			}
		}

        public CountryModule Country
        {
            get 
            {
                if (_Country == null)
                    _Country = new CountryModule(_MicroCore);

                return _Country; 
            }
        }
        
        public FirmModule Firm
        {
            get 
            {
                if (_Firm == null)
                    _Firm = new FirmModule(_MicroCore);

                return _Firm; 
            }
        }

        public CountryVATRateModule CountryVATRate
        {
            get 
            {
                if (_CountryVATRate == null)
                    _CountryVATRate = new CountryVATRateModule(_MicroCore);

                return _CountryVATRate; 
            }
        }

        public SubjectModule Subject
        {
            get 
            {
                if (_Subject == null)
                    _Subject = new SubjectModule(_MicroCore);

                return _Subject; 
            }
        }

        public SubjectRequestsModule SubjectRequests
        {
            get 
            {
                if (_SubjectRequests == null)
                    _SubjectRequests = new SubjectRequestsModule(_MicroCore);

                return _SubjectRequests; 
            }
        }
		#endregion

        #region Constructors
		/// <summary>
		/// Creates no sub-modules; each one is built only when its property is first read.
		/// </summary>
		public SubjectsModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
		}
		#endregion

        #region Public Methods
        /// <summary>
        /// Every field ends up null whatever it held before; the null checks only skip fields that
        /// are already null. The modules are not disposed, only dereferenced, so a caller holding
        /// one can keep using it while the next property read builds a new one.
        /// </summary>
        public void ReleaseSubModuls()
        {
            if (_Address != null) _Address = null;
            if (_AddressBasicRequests != null) _AddressBasicRequests = null;
            if (_Country != null) _Country = null;
            if (_CountryVATRate != null) _CountryVATRate = null;
            if (_Subject != null) _Subject = null;
            if (_SubjectRequests != null) _SubjectRequests = null;
            if (_Firm != null) _Firm = null;
        }
        #endregion
    }
}
