/*
 * Maps one use of a template: a row linking a template set, a usage type and a page identifier to
 * the template used there. TemplateUsageAttributes holds the four foreign-key IDs and the primary
 * key. The TemplateUsage wrapper exposes each ID as a property and pairs it with a reference
 * property: the getter resolves the object through GetPropertyValue, and the setter writes the
 * matching ID via SetProperty. The three-ID constructor finds a usage by its set, type and page.
 * StrPageIdentifier lets callers work with a page name instead of an ID.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;
using System;
using System.Reflection;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// These fields have no initializers, so a new instance holds 0 in every ID until loaded or
    /// assigned.
    /// </summary>
    public class TemplateUsageAttributes : BaseAttributes
    {
        public int IDTemplateUsage;
        public int IDTemplateSet;
        public int IDTemplateUsageType;
        public int IDPageIdentifier;
        public int IDTemplate;


        public override int GetPrimaryKey()
        {
            return IDTemplateUsage;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDTemplateUsage = Value;
        }
    }

    /// <summary>
    /// Class TemplateUsage
    /// </summary>
    public class TemplateUsage : BaseBusinessObject
    {
        private Template _Template = null;
        private TemplateUsageType _TemplateUsageType = null;
        private PageIdentifier _PageIdentifier = null;
        private TemplateSet _TemplateSet = null;

        #region Constructors
        public TemplateUsage(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        public TemplateUsage(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        public TemplateUsage(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }
        /// <summary>
        /// The two key-object overloads differ only in whether the keys are typed as business
        /// objects or plain objects; both pass them unchanged to the base.
        /// </summary>
        public TemplateUsage(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        public TemplateUsage(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos, Object[] KeyObjects)
            : base(inBusinessCore,propertyInfos,KeyObjects)
        {
        }
        public TemplateUsage(BusinessCore inBusinessCore, int IDTemplateSet, int IDTemplateUsageType, int IDPageIdentifier)
            : base(inBusinessCore)
        {
            // Names and values are parallel arrays, so index 0 of each belongs together. For
            // example, (4, 2, 9) looks for intIDTemplateSet = 4, intIDTemplateUsageType = 2 and
            // intIDPageIdentifier = 9. Reordering one array without the other would pair keys with
            // the wrong values.
            string[] propNames = { "intIDTemplateSet", "intIDTemplateUsageType", "intIDPageIdentifier" };
            object[] propValues = { IDTemplateSet, IDTemplateUsageType, IDPageIdentifier };

            LoadByForeignKeys(propNames, propValues);
        }
        #endregion

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
        private TemplateUsageAttributes _Attributes = new TemplateUsageAttributes();

        #region Attributes

        #region int IDTemplateUsage
        public int IDTemplateUsage
        {
            get
            {
                CheckAttributes("IDTemplateUsage");
                return _Attributes.IDTemplateUsage;
            }
        }
        #endregion

        #region int IDTemplateSet
        /// <summary>
        /// Unlike IDTemplateUsage, the foreign-key IDs have public setters. Those setters write
        /// only the attribute field and leave the cached reference field as it is.
        /// </summary>
        public int IDTemplateSet
        {
            get
            {
                CheckAttributes("IDTemplateSet");
                return _Attributes.IDTemplateSet;
            }
            set
            {
                _Attributes.IDTemplateSet = SetAttrribute(_Attributes.IDTemplateSet, value);
            }
        }
        #endregion
        #region int IDTemplateUsageType
        public int IDTemplateUsageType
        {
            get
            {
                CheckAttributes("IDTemplateUsageType");
                return _Attributes.IDTemplateUsageType;
            }
            set
            {
                _Attributes.IDTemplateUsageType = SetAttrribute(_Attributes.IDTemplateUsageType, value);
            }
        }
        #endregion
        #region int IDPageIdentifier
        public int IDPageIdentifier
        {
            get
            {
                CheckAttributes("IDPageIdentifier");
                return _Attributes.IDPageIdentifier;
            }
            set
            {
                _Attributes.IDPageIdentifier = SetAttrribute(_Attributes.IDPageIdentifier, value);
            }
        }
        #endregion

        #region string StrPageIdentifier
        private string _StrPageIdentifier = null;

        /// <summary>
        /// Reads go through the PageIdentifier property and yield the page's Name, or string.Empty
        /// when there is no page.
        /// </summary>
        public string StrPageIdentifier
        {
            get
            {
                if (PageIdentifier != null)
                    return PageIdentifier.Name;
                else
                    return string.Empty;
            }
            set
            {
                PageIdentifier pageIdentifierTemp = null;
                if (pageIdentifierTemp == null || pageIdentifierTemp.Name.ToLower() != value.ToLower())
                {
                    // A non-empty name becomes a PageIdentifier built from that name and is
                    // assigned through PageIdentifier. A null or empty name assigns null, which
                    // clears IDPageIdentifier to int.MinValue.
                    if (value != null && value != string.Empty)
                        pageIdentifierTemp = new PageIdentifier(_BusinessCore, value);
                    PageIdentifier = pageIdentifierTemp;
                }
            }
        }
        #endregion

        #region int IDTemplate
        public int IDTemplate
        {
            get
            {
                CheckAttributes("IDTemplate");
                return _Attributes.IDTemplate;
            }
            set
            {
                _Attributes.IDTemplate = SetAttrribute(_Attributes.IDTemplate, value);
            }
        }
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Sablona
        /// </summary>
        public Template Template
        {
            get
            {
                // Each read replaces the cached template with what GetPropertyValue returns for
                // the current IDTemplate, so the lookup always receives the ID as it stands now.
                _Template = (Template)GetPropertyValue("Template", _Template, IDTemplate);
                return _Template;
            }
            set
            {
                // Null stores int.MinValue as IDTemplate; otherwise the assigned template's own
                // IDTemplate is taken.
                _Template = (Template)SetProperty(_Template, value, ref _Attributes.IDTemplate, (value != null ? value.IDTemplate : int.MinValue));
            }
        }
        /// <summary>
        /// Zpusob otevreni stranky
        /// </summary>
        public TemplateUsageType TemplateUsageType
        {
            get
            {
                _TemplateUsageType = (TemplateUsageType)GetPropertyValue("TemplateUsageType", _TemplateUsageType, IDTemplateUsageType);
                return _TemplateUsageType;
            }
            set
            {
                // As with Template, null writes int.MinValue into IDTemplateUsageType; otherwise
                // the key is copied from the assigned object.
                _TemplateUsageType = (TemplateUsageType)SetProperty(_TemplateUsageType, value, ref _Attributes.IDTemplateUsageType, (value != null ? value.IDTemplateUsageType : int.MinValue));
            }
        }
        /// <summary>
        /// Webova stranka, na ktere bude pouzita sablona
        /// </summary>
        public PageIdentifier PageIdentifier
        {
            get
            {
                _PageIdentifier = (PageIdentifier)GetPropertyValue("PageIdentifier", _PageIdentifier, IDPageIdentifier);
                return _PageIdentifier;
            }
            set
            {
                _PageIdentifier = (PageIdentifier)SetProperty(_PageIdentifier, value, ref _Attributes.IDPageIdentifier, (value != null ? value.IDPageIdentifier : int.MinValue));
            }
        }
        /// <summary>
        /// Rodic sablonove sady
        /// </summary>
        public TemplateSet TemplateSet
        {
            get
            {
                _TemplateSet = (TemplateSet)GetPropertyValue("TemplateSet", _TemplateSet, IDTemplateSet);
                return _TemplateSet; 
            }
            set
            {
                _TemplateSet = (TemplateSet)SetProperty(_TemplateSet, value, ref _Attributes.IDTemplateSet, ((value != null) ? value.IDTemplateSet : int.MinValue));
            }
        }
        #endregion
    }
}
