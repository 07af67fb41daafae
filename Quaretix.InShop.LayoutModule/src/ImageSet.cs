/*
 * Defines the stored fields of an image set and the ISObjectBase wrapper that exposes them. An
 * image set is a named record with a description, a directory string and a BuiltIn flag.
 * ImageSetAttributes maps the primary key onto IDImageSet, and ImageSet hands an instance of it to
 * the base class through its Attributes override. Each wrapper getter calls CheckAttributes with
 * its property name before reading, and each setter routes the value through SetAttrribute. The
 * wrapper exposes the key read-only.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// These fields have no initializers, so a fresh instance holds 0, null and false until values
    /// are set or loaded.
    /// </summary>
    public class ImageSetAttributes : ISObjectBaseAttributes
    {
        public int IDImageSet;
        public string Name;
        public string Description;
        public string Directory;
        public bool BuiltIn;

        /// <summary>
        /// Key access is routed to IDImageSet in both directions by this pair of overrides.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDImageSet;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDImageSet = Value;
        }
    }


    /// <summary>
    /// Zaznam skupiny
    /// </summary>
    public class ImageSet : ISObjectBase
    {
        private ImageCollection _Images = null;

        #region Constructors
        public ImageSet(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {}

        /// <summary>
        /// This constructor and the one taking only the core pass the fixed number 5018 to the
        /// base; the key and ObjectData constructors do not.
        /// </summary>
        public ImageSet(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(5018, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        { }

        public ImageSet(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        public ImageSet(BusinessCore inBusinessCore)
            : base(5018, inBusinessCore)
        {
        }
        #endregion

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
        private ImageSetAttributes _Attributes = new ImageSetAttributes();

        #region Attributes

        #region int IDImageSet
        public int IDImageSet
        {
            get
            {
                CheckAttributes("IDImageSet");
                return _Attributes.IDImageSet;
            }
        }
        #endregion
        #region string Name
        public string Name
        {
            get
            {
                CheckAttributes("Name");
                return _Attributes.Name;
            }
            set
            {
                _Attributes.Name = SetAttrribute(_Attributes.Name, value);
            }
        }
        #endregion
        #region string Description
        public string Description
        {
            get
            {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set
            {
                _Attributes.Description = SetAttrribute(_Attributes.Description, value);
            }
        }
        #endregion
        #region string Directory
        public string Directory
        {
            get
            {
                CheckAttributes("Directory");
                return _Attributes.Directory;
            }
            set
            {
                _Attributes.Directory = SetAttrribute(_Attributes.Directory, value);
            }
        }
        #endregion
        #region bool BuiltIn
        /// <summary>
        /// Stored like the other attributes; nothing in this class reacts to its value.
        /// </summary>
        public bool BuiltIn
        {
            get
            {
                CheckAttributes("BuiltIn");
                return _Attributes.BuiltIn;
            }
            set
            {
                _Attributes.BuiltIn = SetAttrribute(_Attributes.BuiltIn, value);
            }
        }
        #endregion

        #endregion
    }
}
