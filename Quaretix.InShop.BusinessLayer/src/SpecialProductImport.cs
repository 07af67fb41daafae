/*
 * Carries the options of a product import as plain properties: a supplier and whether to write it,
 * two target levels, flags for assigning and dropping, preserved prices and languages, a drop
 * method, and an integer property list. Nothing is checked or derived except
 * IsSpecialInlevelsImport, which reads the two level fields.
 */
namespace Quaretix.InShop.BusinessLayer
{
    public class SpecialProductImport
    {
        public SpecialProductImport()
        { }

        public enum EnumDropWay
        {
            DELETE, DELETESELDEPARTMENT, DELETEINLEVELS
        }

        private Supplier _Supplier = null;
        public Supplier Supplier
        {
            get { return _Supplier; }
            set { _Supplier = value; }
        }
        private bool _WriteSupplier = false;
        public bool WriteSupplier
        {
            get { return _WriteSupplier; }
            set { _WriteSupplier = value; }
        }
        private Level _MainLevel;
        public Level MainLevel
        {
            get { return _MainLevel; }
            set { _MainLevel = value; }
        }
        private Level _MainLevelForCategories;
        public Level MainLevelForCategories
        {
            get { return _MainLevelForCategories; }
            set { _MainLevelForCategories = value; }
        }

        private bool _AssignOnlyNew = false;
        public bool AssignOnlyNew
        {
            get { return _AssignOnlyNew; }
            set { _AssignOnlyNew = value; }
        }
        private bool _DropOldInLevels = false;
        public bool DropOldInLevels
        {
            get { return _DropOldInLevels; }
            set { _DropOldInLevels = value; }
        }
	
		private bool _PreserveEndPrices = false;
		
		public bool PreserveEndPrices
        {
			get { return _PreserveEndPrices; }
			set { _PreserveEndPrices = value; }
		}
		/// <summary>
		/// Null until set; callers must handle the null case before using the array.
		/// </summary>
		private string[] _PreserveLanguages = null;
		
		public string[] PreserveLanguages
        {
			get { return _PreserveLanguages; }
			set { _PreserveLanguages = value; }
		}
        /// <summary>
        /// True as soon as either level is set; both null means an ordinary import.
        /// </summary>
        public bool IsSpecialInlevelsImport
        {
            get
            {
                return (_MainLevelForCategories != null || _MainLevel != null);
            }
        }
		
		/// <summary>
		/// Starts as DELETESELDEPARTMENT unless a caller assigns another value.
		/// </summary>
		private SpecialProductImport.EnumDropWay  _DropWay = SpecialProductImport.EnumDropWay.DELETESELDEPARTMENT;
		
		public SpecialProductImport.EnumDropWay  DropWay
		{
			get { return _DropWay; }
			set { _DropWay = value; }
		}

        /// <summary>
        /// Null until set, like PreserveLanguages; the class does not check the contents.
        /// </summary>
        private int[] _ImportedProperties;

        public int[] ImportedProperties
        {
            get { return _ImportedProperties; }
            set { _ImportedProperties = value; }
        }
    }
}
