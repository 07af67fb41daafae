/*
 * Defines the link record between a profile and a filter: its own key IDProfileFilter plus the ids
 * of both sides. Each side has an id property and an object property. The object properties cache
 * the loaded Profile or Filter and pass the matching attributes field by ref to SetProperty, so
 * assigning an object also changes its id column, with Int32.MinValue passed for a null object.
 */
using System;
using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.LayoutModule
{
#region ProfilFilterAttribute
    public class ProfileFilterAttributes : BaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return this.IDProfileFilter;
        }
        public override void SetPrimaryKey(int Value)
        {
            this.IDProfileFilter = Value;
        }

        /// <summary>
        /// The link's own key has no public property on ProfileFilter and is reached through the
        /// primary-key overrides.
        /// </summary>
        public int IDProfileFilter = Int32.MinValue;
        public int FiltrID = Int32.MinValue;
        public int IDProfile = Int32.MinValue;
    }
#endregion
#region ProfilFilter
    public class ProfileFilter : BaseBusinessObject
    {
        private Profile _Profile;
        private Filter _Filter;

        private ProfileFilterAttributes _Attributes = new ProfileFilterAttributes();

        public ProfileFilter(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        ///<summary>Kontruktor na objekt "ProfileFilter"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        ///<param name="Data">Zdroje dat</param>
        ///<param name="Property"> </param>
        public ProfileFilter(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        ///<summary>Kontruktor na objekt "ProfileFilter"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        ///<param name="propertyInfos">Pole zkoumaných atributů</param>
        ///<param name="KeyObjects">Pole odpovídajících hodnot</param>
        public ProfileFilter(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        ///<summary>Kontruktor na objekt "ProfileFilter"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        public ProfileFilter(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }


        /// <summary>
        /// The base class works with the link's columns through this override, sharing the one
        /// _Attributes instance with the properties.
        /// </summary>
        protected override BaseAttributes Attributes { get { return _Attributes; } }

        public int FiltrID
        {
            get { CheckAttributes("FiltrID"); return _Attributes.FiltrID; }
            set { _Attributes.FiltrID = SetAttrribute(_Attributes.FiltrID, value); }
        }

        public int IDProfile
        {
            get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; }
            set { _Attributes.IDProfile = SetAttrribute(_Attributes.IDProfile, value); }
        }

        public Profile Profile
        {
            // Reads with IDProfile as the key and keeps the result in _Profile for the next read.
            get { return _Profile = (Profile)GetPropertyValue("Profile", _Profile, IDProfile); }
            // Passing value.IDProfile, or Int32.MinValue for null, with the IDProfile field by ref
            // keeps the object and the id in step. Setting IDProfile directly goes through
            // SetAttrribute instead and does not touch _Profile.
            set { _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, (value != null ? value.IDProfile : Int32.MinValue)); }
        }

        public Filter Filter
        {
            get { return _Filter = (Filter)GetPropertyValue("Filter", _Filter, FiltrID); }
            // Same pattern for the filter side, keyed by FiltrID. Setting FiltrID directly
            // likewise leaves _Filter unchanged.
            set { _Filter = (Filter)SetProperty(_Filter, value, ref _Attributes.FiltrID, (value != null ? value.FiltrID : Int32.MinValue)); }
        }
    }
#endregion
}
