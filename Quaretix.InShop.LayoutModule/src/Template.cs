/*
 * Represents a template record with a path and a parent template set, plus the TemplateUsage rows
 * that say where it is applied. The TemplateUsages collection is created on first access with this
 * template as owner. SaveAttrs writes the template's own attributes and then saves that
 * collection, but only if it was ever read. CreateCopy builds an unsaved duplicate under another
 * template set and clones each usage so it points at the copy. The clones sit in the copy's
 * collection, so saving the copy saves them too.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.LayoutModule
{
    public class TemplateAttributes : ISObjectBaseAttributes
    {
        /// <summary>
        /// Key fields start at int.MinValue, the same value the TemplateSet setter writes when the
        /// parent is cleared.
        /// </summary>
        public int IDTemplate = int.MinValue;
        public string Path = string.Empty;
        public int IDTemplateSet = int.MinValue;

        public override int GetPrimaryKey()
        {
            return IDTemplate;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDTemplate = Value;
        }
    }

    /// <summary>
    /// Zaznam sablony
    /// </summary>
    public class Template : ISObjectBase
    {
        private TemplateSet _TemplateSet = null;
        private TemplateUsageCollection _TemplateUsages = null;

        #region Constructors
        public Template(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {}

        /// <summary>
        /// Constructors that take an external ID or only the core pass the fixed number 5004 to the
        /// base.
        /// </summary>
        public Template(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(5004, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        { }

        public Template(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        public Template(BusinessCore inBusinessCore)
            : base(5004, inBusinessCore)
        {
        }
        #endregion

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
        private TemplateAttributes _Attributes = new TemplateAttributes();

        #region Attributes

        #region int IDTemplate
        public int IDTemplate
        {
            get
            {
                CheckAttributes("IDTemplate");
                return _Attributes.IDTemplate;
            }
        }
        #endregion
        #region string Path
        public string Path
        {
            get
            {
                CheckAttributes("Path");
                return _Attributes.Path;
            }
            set
            {
                _Attributes.Path = SetAttrribute(_Attributes.Path, value);
            }
        }
        #endregion
        #region int IDTemplateSet
        public int IDTemplateSet
        {
            get
            {
                CheckAttributes("IDTemplateSet");
                return _Attributes.IDTemplateSet;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Rodič 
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
                // Assigning null stores int.MinValue in IDTemplateSet; otherwise the key comes
                // from the given set's IDTemplateSet.
                _TemplateSet = (TemplateSet)SetProperty(_TemplateSet, value, ref _Attributes.IDTemplateSet, ((value != null) ? value.IDTemplateSet : int.MinValue));
            }
        }

        /// <summary>
        /// Definice stran otevreni
        /// </summary>
        [ExchangeAttrs(true, "Template")]
        public TemplateUsageCollection TemplateUsages
        {
            get
            {
                // Created on first read with this template as owner, so no collection object
                // exists until then.
                if (this._TemplateUsages == null)
                    this._TemplateUsages = new TemplateUsageCollectionForTemplate(_BusinessCore, "TemplateUsages", this);
                return _TemplateUsages;
            }
        }

        #region Overrides
        /// <summary>
        /// Ulozi pripadne kolekci podrizenych prvku
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // The base save runs first, so the template's own attributes are written before the
            // usages that refer to it through IDTemplate.
            base.SaveAttrs(CheckVersion);

            // A null collection means TemplateUsages was never read, so nothing is held in memory
            // to save.
            if (this._TemplateUsages != null)
                _TemplateUsages.SaveCollection(CheckVersion);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Vytvori kopii sablony
        /// </summary>
        public Template CreateCopy(TemplateSet templateSet)
        {
            // The copy exists in memory only and nothing is saved here. The caller must save it,
            // which also saves the cloned usages held in its collection.
            Template template = new Template(_BusinessCore);

            template.Path = this.Path;
            template.TemplateSet = templateSet;

            for (int i = 0; i < this.TemplateUsages.Count; i++)
            {
                TemplateUsage usageFrom = this.TemplateUsages[i] as TemplateUsage;

                TemplateUsage usageTo = new TemplateUsage(_BusinessCore);
                // Each clone points at the copy and the copy's set, not the source's, and keeps
                // the source usage's type ID and page identifier. A source with three usages
                // yields a copy with three new ones.
                usageTo.Template = template;
                usageTo.TemplateSet = template.TemplateSet;
                usageTo.IDTemplateUsageType = usageFrom.IDTemplateUsageType;
                usageTo.PageIdentifier = usageFrom.PageIdentifier;

                template.TemplateUsages.Add(usageTo);
            }

            return template;
        }
        #endregion
    }
}
