/*
 * Represents one text entry keyed by profile, language and user text, holding a default text, a
 * user-supplied text and a flag that chooses between them. Instances load by primary key, by the
 * three foreign keys, from object data, or from property infos with key values. The foreign-key
 * properties resolve the Profile, UserText and Language objects from the stored IDs.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    public class UserLanguageText : BaseBusinessObject
    {
        public UserLanguageText(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        
        /// <summary>
        /// Loads the row by its three key columns. Column names and values are paired by position,
        /// so both arrays must keep the same order.
        /// </summary>
        public UserLanguageText(BusinessCore inBusinessCore, int IDProfile, int IDLanguage, int IDUserText)
            : base(inBusinessCore)
        {
            string[] PropNames = new string[] { "intIDProfile", "intIDLanguage", "intIDUserText" };
            object[] KeyObjects = new object[] { IDProfile, IDLanguage, IDUserText,  };
            LoadByForeignKeys(PropNames, KeyObjects);
        }
        public UserLanguageText(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        public UserLanguageText(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }
        public UserLanguageText(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        
        public UserLanguageText(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        
        /// <summary>
        /// Hands the base class this object's attribute record; _Attributes at the end of the class
        /// explains when it is created.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }
        #region Attribute accessors

        /// <summary>
        /// RowID has a setter like the text fields, unlike the three ID properties.
        /// </summary>
        public System.Int32 RowID
        {
            get
            {
                CheckAttributes("RowID");
                return _Attributes.RowID;
            }
            set
            {
                _Attributes.RowID = SetAttrribute(_Attributes.RowID, value);
            }
        }
        
        public System.String DefaultText
        {
            get
            {
                CheckAttributes("DefaultText");
                return _Attributes.DefaultText;
            }
            set
            {
                _Attributes.DefaultText = SetAttrribute(_Attributes.DefaultText, value);
            }
        }
        
        public System.String Text
        {
            get
            {
                CheckAttributes("Text");
                return _Attributes.Text;
            }
            set
            {
                _Attributes.Text = SetAttrribute(_Attributes.Text, value);
            }
        }
        
        /// <summary>
        /// Decides whether GetText returns Text or DefaultText.
        /// </summary>
        public System.Boolean UseUserText
        {
            get
            {
                CheckAttributes("UseUserText");
                return _Attributes.UseUserText;
            }
            set
            {
                _Attributes.UseUserText = SetAttrribute(_Attributes.UseUserText, value);
            }
        }
        
        /// <summary>
        /// The three ID properties have no setters; they change only through the Profile, UserText
        /// and Language properties below.
        /// </summary>
        public System.Int32 IDProfile
        {
            get
            {
                CheckAttributes("IDProfile");
                return _Attributes.IDProfile;
            }
        }
        
        public System.Int32 IDLanguage
        {
            get
            {
                CheckAttributes("IDLanguage");
                return _Attributes.IDLanguage;
            }
        }
        
        public System.Int32 IDUserText
        {
            get
            {
                CheckAttributes("IDUserText");
                return _Attributes.IDUserText;
            }
        }
        
        

        #endregion


        public string GetText()
        {
            // Returns Text when UseUserText is set and DefaultText otherwise, and each of these
            // accessors runs CheckAttributes first.
            if (UseUserText)
                return Text;
            else
                return DefaultText;
        }



        #region Properties accessors
        /// <summary>
        /// As with UserText and Language, the getter resolves the object from its ID through
        /// GetPropertyValue and caches it. The setter writes the object's ID, or int.MinValue for
        /// null, into the attribute by reference.
        /// </summary>
        private Profile _Profile;
        public Profile Profile
        {
            get
            {
                return _Profile = (Profile)GetPropertyValue("Profile", _Profile, IDProfile);
            }
            set
            {
                _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, value != null ? value.IDProfile : int.MinValue);
            }
        }
        private UserText _UserText;
        public UserText UserText
        {
            get
            {
                return _UserText = (UserText)GetPropertyValue("UserText", _UserText, IDUserText);
            }
            set
            {
                _UserText = (UserText)SetProperty(_UserText, value, ref _Attributes.IDUserText, value != null ? value.IDUserText : int.MinValue);
            }
        }
        private Language _Language;
        public Language Language
        {
            get
            {
                return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage);
            }
            set
            {
                _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue);
            }
        }
        
        #endregion

        /// <summary>
        /// Field initializers run before any base constructor, so this record already exists when a
        /// base constructor or LoadByForeignKeys reaches the Attributes property.
        /// </summary>
        private UserLanguageTextAttributes _Attributes = new UserLanguageTextAttributes();
    }
}
