/*
 * Holds one stored configuration parameter value as a business object. Its typed fields live in a
 * ConfigParamValueAttributes instance, which the Attributes override hands to the base class. A
 * value can be kept as a string, a number, a date or a short logical value, with ValueType stored
 * beside them. Each public getter first calls CheckAttributes with its own property name and then
 * reads the field; each setter passes the old and new field values through SetAttrribute and
 * stores what it returns. The owning Profile and ConfigParam are reached through ID fields that
 * have getters only, so those IDs change only through the private reference setters.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;
using System;
using System.Reflection;

namespace Quaretix.InShop.LayoutModule
{
    public class ConfigParamValue : BaseBusinessObject
    {
        /// <summary>
        /// Cached parent references. Each getter below replaces them with whatever GetPropertyValue
        /// returns for the current ID, so nothing else reads them directly.
        /// </summary>
        private Profile _Profile = null;
        private ConfigParam _ConfigParam = null;

        #region Constructors
        public ConfigParamValue(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        public ConfigParamValue(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        public ConfigParamValue(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }
        public ConfigParamValue(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        #endregion

        /// <summary>
        /// Returns the same attributes instance that the properties below read and write, so the
        /// base class and these accessors work on one shared state object.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
        private ConfigParamValueAttributes _Attributes = new ConfigParamValueAttributes();

        #region Attributes
        #region int ValueType
        public int ValueType
        {
            get
            {
                CheckAttributes("ValueType");
                return _Attributes.ValueType;
            }
            set
            {
                _Attributes.ValueType = SetAttrribute(_Attributes.ValueType, value);
            }
        }
        #endregion
        #region string StringValue
        public string StringValue
        {
            get
            {
                CheckAttributes("StringValue");
                return _Attributes.StringValue;
            }
            set
            {
                _Attributes.StringValue = SetAttrribute(_Attributes.StringValue, value);
            }
        }
        #endregion
        #region double NumberValue
        public double NumberValue
        {
            get
            {
                CheckAttributes("NumberValue");
                return _Attributes.NumberValue;
            }
            set
            {
                _Attributes.NumberValue = SetAttrribute(_Attributes.NumberValue, value);
            }
        }
        #endregion
        #region DateTime DateValue
        public DateTime DateValue
        {
            get
            {
                CheckAttributes("DateValue");
                return _Attributes.DateValue;
            }
            set
            {
                _Attributes.DateValue = SetAttrribute(_Attributes.DateValue, value);
            }
        }
        #endregion
        #region short LogicalValue
        public short LogicalValue
        {
            get
            {
                CheckAttributes("LogicalValue");
                return _Attributes.LogicalValue;
            }
            set
            {
                _Attributes.LogicalValue = SetAttrribute(_Attributes.LogicalValue, value);
            }
        }
        #endregion
        #region int IDProfile
        /// <summary>
        /// Read-only here. The key changes only through the private Profile setter, which writes
        /// the ID of the assigned object, or int.MinValue when it is null.
        /// </summary>
        public int IDProfile
        {
            get
            {
                CheckAttributes("IDProfile");
                return _Attributes.IDProfile;
            }
        }
        #endregion
        #region int IDConfigParam
        public int IDConfigParam
        {
            get
            {
                CheckAttributes("IDConfigParam");
                return _Attributes.IDConfigParam;
            }
        }
        #endregion
        #endregion

        #region Properties
        #region Profile Profile
        private Profile Profile
        {
            get
            {
                _Profile = (Profile) GetPropertyValue("Profile", _Profile, IDProfile);
                return _Profile;
            }
            set
            {
                // Assigning null passes int.MinValue as the new key; otherwise the new object's
                // IDProfile is passed. The attribute field goes by reference so SetProperty can
                // write it in place.
                _Profile = (Profile) SetProperty(_Profile, value, ref _Attributes.IDProfile, ((value != null) ? value.IDProfile : int.MinValue));
            }
        }
        #endregion
        #region ConfigParam ConfigParam
        private ConfigParam ConfigParam
        {
            get
            {
                _ConfigParam = (ConfigParam) GetPropertyValue("ConfigParam", _ConfigParam, IDConfigParam);
                return _ConfigParam;
            }
            set
            {
                // Same pattern as Profile. IDConfigParam is passed by reference together with the
                // new key (int.MinValue for null), so the ID can be written in place.
                _ConfigParam = (ConfigParam) SetProperty(_ConfigParam, value, ref _Attributes.IDConfigParam, ((value != null) ? value.IDConfigParam : int.MinValue));
            }
        }
        #endregion
        #endregion
    }
}
