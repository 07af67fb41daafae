/*
 * Models a stored template set: TemplateSetAttributes holds the key, name, directory and built-in
 * flag, and TemplateSet exposes them through checked properties. Its Templates and Schemata
 * collections are built on first read with the set as owner. CreateCopy builds a new set from this
 * one, replaces directory and name, and copies each template against the new set. It then saves
 * the set and each copied template in turn.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{

    public class TemplateSetAttributes : ISObjectBaseAttributes
    {

        public override int GetPrimaryKey()
        {
            return IDTemplateSet;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDTemplateSet = Value;
        }
        /// <summary>
        /// With these defaults a new set has no key, an empty name and directory rather than null,
        /// and is not built in.
        /// </summary>
        public int IDTemplateSet = Int32.MinValue;
        public string Name = string.Empty;
        public string Directory = string.Empty;
        public bool BuiltIn = false;
    }

    /// <summary>
    /// Set of templates, copied by CreateCopy.
    /// </summary>
    public class TemplateSet : ISObjectBase
    {
        private TemplateSetAttributes _Attributes = new TemplateSetAttributes();
        private SkinCollection _Skins;
        private TemplateCollection _Templates;
        private SchemaForTemplateSetCollection _Schemata;

        #region Construktor

        public TemplateSet(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public TemplateSet(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base((int)ISObjectTypeEnum.TEMPLATESET, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        { }

        public TemplateSet(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public TemplateSet(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.TEMPLATESET, inBusinessCore) { }

        #endregion

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        public int IDTemplateSet
        {
            get
            {
                CheckAttributes("IDTemplateSet");
                return _Attributes.IDTemplateSet;
            }
        }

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

        /// <summary>
        /// Never assigned here, so it is always null.
        /// </summary>
        public SkinCollection Skins
        {
            get { return _Skins; }
        }

        public TemplateCollection Templates
        {
            get
            {
                // Built once with this set as owner, so later reads return the same instance,
                // including templates added to it.
                if (_Templates == null)
                    _Templates = new TemplateCollection(_BusinessCore, "TemplateCollection", this);
                return _Templates;
            }
        }

        public SchemaForTemplateSetCollection Schemata
        {
            get
            {
                // Same lazy pattern as Templates, owned by this set.
                if (_Schemata == null)
                    _Schemata = new SchemaForTemplateSetCollection(_BusinessCore, "SchemaForTemplateSetCollection", this);
                return _Schemata;
            }
        }

        /// <summary>
        /// Copies the attributes and every template into a new directory and name. The set is saved
        /// before its templates so that they can reference its key.
        /// </summary>
        public TemplateSet CreateCopy(string Directory, string Name)
        {
            TemplateSet retVal = new TemplateSet(_BusinessCore);
            // Directory and Name are assigned after CloneItem so that any values it copies from
            // this set are replaced by the new ones.
            retVal.CloneItem(this);
            retVal.Directory = Directory;
            retVal.Name = Name;
            Template template;
            // Loops over this set's templates; an entry that is not a Template makes the cast
            // yield null, and the CreateCopy call on it throws.
            for(int i = 0; i < Templates.Count; i++)
            {
                // Each template is copied against the new set, so the copies belong to it and not
                // to this one.
                template = (Templates[i] as Template).CreateCopy(retVal);
                // The copy goes into the new set's own collection, which is created lazily on this
                // first access.
                retVal.Templates.Add(template);
                
            }

            // If this save throws, none of the copied templates is saved either.
            retVal.Save();
            // Only the copies in retVal.Templates are saved, and each save is separate, so a
            // failure part way leaves the set and the earlier templates stored.
            foreach (Template tmpl in retVal.Templates)
            {
                tmpl.Save();
            }
            
            return retVal;
        }
    }
}
