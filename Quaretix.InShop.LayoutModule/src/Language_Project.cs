/*
 * Defines a language business object whose column values live in a separate attributes instance.
 * Each property getter first calls CheckAttributes with its own name and then reads the attributes
 * field. Each setter stores whatever SetAttrribute returns for the old and new values. The
 * attributes object is handed to the base class through the Attributes override.
 */
namespace Quaretix.InShop.LayoutModule
{
    using System;
    using System.Web;

    using Quaretix.InShop.MicroCore;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.BusinessLayer.DynSql;

    using Quaretix.InShop.Modules;



    /// <summary>
    /// Record of one language row. The primary-key overrides read and write IDLanguage, and both
    /// int fields start at Int32.MinValue.
    /// </summary>
    public class LayLanguageAttributes : ISObjectBaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return this.IDLanguage;
        }
        public override void SetPrimaryKey(int Value)
        {
            this.IDLanguage = Value;
        }

        public int IDLanguage = Int32.MinValue;
        public int LanguageExternalID = Int32.MinValue;
        public short BuiltIn = 0;

    }

    public class LayLanguage : ISObjectBase
    {
        /// <summary>
        /// Created together with the object, so the Attributes override never returns null, and the
        /// base class and the properties share this one instance.
        /// </summary>
        private LayLanguageAttributes _Attributes = new LayLanguageAttributes();
        private ProfileLanguageCollection _ProfileLanguages;
        private UserLanguageTextCollection _UserLanguageTexts;

        ///<summary>Kontruktor na objekt "Language"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        ///<param name="PrimaryKey">Identifikátor jazyce </param>
        public LayLanguage(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        ///<summary>Kontruktor na objekt "Language"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        ///<param name="inExternalID">External ID</param>
        ///<param name="NestID"> </param>
        ///<param name="InvokeErrorOnMissing"> </param>
        public LayLanguage(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(11, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
        }

        ///<summary>Kontruktor na objekt "Language"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        ///<param name="Data">Zdroje dat</param>
        ///<param name="Property"> </param>
        public LayLanguage(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        ///<summary>Kontruktor na objekt "Language"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        public LayLanguage(BusinessCore inBusinessCore)
            : base(11, inBusinessCore)
        {
        }

        /// <summary>
        /// The base class reaches the language columns only as BaseAttributes through this
        /// override.
        /// </summary>
        protected override BaseAttributes Attributes { get { return _Attributes; } }

        /// <summary>
        /// There is no setter: the key is written through the attributes' SetPrimaryKey rather than
        /// through this property.
        /// </summary>
        public int IDLanguage
        {
            get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
        }

        public int LanguageExternalID
        {
            get { CheckAttributes("LanguageExternalID"); return _Attributes.LanguageExternalID; }
            set { _Attributes.LanguageExternalID = SetAttrribute(_Attributes.LanguageExternalID, value); }
        }

        /// <summary>
        /// Stored as a short, not a bool, with 0 as its starting value.
        /// </summary>
        public short BuiltIn
        {
            get { CheckAttributes("BuiltIn"); return _Attributes.BuiltIn; }
            set { _Attributes.BuiltIn = SetAttrribute(_Attributes.BuiltIn, value); }
        }


        public ProfileLanguageCollection ProfileLanguages
        {
            get
            {
                return _ProfileLanguages;
            }
        }

        public UserLanguageTextCollection UserLanguageTexts
        {
            get
            {
                return _UserLanguageTexts;
            }
        }
    }
}
