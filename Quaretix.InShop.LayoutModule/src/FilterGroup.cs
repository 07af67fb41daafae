/*
 * Models a stored filter group: FilterGroupAttributes carries the raw fields with IDFilterGroup as
 * the primary key, and FilterGroup reads them through getters that call CheckAttributes first. The
 * linked UserText is resolved on demand from IDUserText, and assigning it writes the text's key
 * back into the attributes.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class FilterGroupAttributes : ISObjectBaseAttributes
    {

        /// <summary>
        /// Int32.MinValue marks an unset key here and in the two foreign-key fields below.
        /// </summary>
        public int IDFilterGroup = Int32.MinValue;
        /// <summary>
        /// Maps the generic primary key onto IDFilterGroup; SetPrimaryKey writes the same field.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDFilterGroup;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDFilterGroup = Value;
        }
        public int IDUserText = Int32.MinValue;
        public int IDISObject = Int32.MinValue;
    }

    /// <summary>
    /// Filter group, named through a user text.
    /// </summary>
    public class FilterGroup : ISObjectBase
    {
        private UserText _UserText;
        private ISObject _ISObject;
        private FilterCollection _Filters;
        /// <summary>
        /// Created with the object, so Attributes never returns null; the UserText setter writes
        /// into its IDUserText field by reference.
        /// </summary>
        private FilterGroupAttributes _Attributes = new FilterGroupAttributes();

        #region Construktor

        public FilterGroup(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// This constructor and the BusinessCore-only one pass FILTERGROUP as the object type; the
        /// key and data constructors do not.
        /// </summary>
        public FilterGroup(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base((int)ISObjectTypeEnum.FILTERGROUP, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        { }

        public FilterGroup(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public FilterGroup(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.FILTERGROUP, inBusinessCore) { }

        #endregion

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        public int IDFilterGroup
        {
            get
            {
                CheckAttributes("IDFilterGroup");
                return _Attributes.IDFilterGroup;
            }
        }

        public int IDUserText
        {
            get
            {
                CheckAttributes("IDUserText");
                return _Attributes.IDUserText;
            }
        }

        /// <summary>
        /// Throws when no user text is linked.
        /// </summary>
        public string strIdent
        {
            get
            {
                return UserText.UserTextIdentifier;
            }
        }

        public UserText UserText
        {
            get
            {
                // The returned object is stored back in _UserText, and IDUserText is passed as the
                // key to resolve it from.
                return _UserText = (UserText)GetPropertyValue("UserText", _UserText, IDUserText);
            }
            set
            {
                // Null stores Int32.MinValue as IDUserText; otherwise the text's own IDUserText is
                // written through the ref.
                _UserText = (UserText)SetProperty(_UserText, value, ref _Attributes.IDUserText, ((value != null) ? value.IDUserText : Int32.MinValue));
            }
        }

        /// <summary>
        /// Never assigned here, so it is always null.
        /// </summary>
        public FilterCollection Filters
        {
            get { return _Filters; }
        }
    }
}
