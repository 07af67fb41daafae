using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Attributes for Module ConfigParam
    /// </summary>
    public class ConfigParamAttributes: ISObjectBaseAttributes
    {
        /// <summary>
        /// Returns PrimaryKey of the instance.
        /// </summary>
        /// <returns>The value of the primary key of this instance.</returns>
        public override int GetPrimaryKey()
        {
            return IDConfigParam;
        }

        /// <summary>
        /// Sets primary key value on this instance
        /// </summary>
        /// <param name="Value">Value of the primary key of this instance.</param>
        public override void SetPrimaryKey(int Value)
        {
            IDConfigParam=Value;
        }
        /// <summary>
        /// These fields have no initializers. Unlike the other attribute classes here, a new
        /// instance starts with 0, null or DateTime.MinValue, not int.MinValue.
        /// </summary>
        public int IDConfigParam;
        public string PossibleValues;
        public int TypeValue;
        public string DefaultStringValue;
        public double DefaultNumValue;
        /// <summary>
        /// Stored as a short, not a bool. Callers pass the raw numeric value.
        /// </summary>
        public short DefaultLogValue;
        public DateTime	DefaultDateValue;
        public int IDConfigParamGroup;
        
    };

    ///<summary>
    /// InShopModule ConfigParam
    ///</summary>
    public class ConfigParam: ISObjectBase
    {
        #region Collections
        ConfigParamValueCollection _ConfigParamValues;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="PrimaryKey">Primary key to Table ConfigParam, field IDConfigParam</param>
        public ConfigParam(BusinessCore inBusinessCore,int PrimaryKey):base(inBusinessCore,PrimaryKey)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="inExternalID">Primary key to Table ISObject, field TextID</param>
        /// <param name="NestID">Nest ID, which is used to get the correct InShop object</param>
        /// <param name="InvokeErrorOnMissing">Defines, whether exception should be raised if TextID was not found in ISObject table. If false, then base constructor is called.</param>
        public ConfigParam(BusinessCore inBusinessCore,string inExternalID,int NestID,bool InvokeErrorOnMissing):base(113,inBusinessCore,inExternalID,NestID, InvokeErrorOnMissing)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="Data">Preloaded ObjectData</param>
        /// <param name="Property">Property, where the current instance should be set to</param>
        public ConfigParam(BusinessCore inBusinessCore,ObjectData Data,string Property):base(inBusinessCore,Data,Property)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        public ConfigParam(BusinessCore inBusinessCore):base(113,inBusinessCore)
        {
        }

        #region Base attributes
        /// <summary>
        /// ISObjectBaseAttributes
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get {return _Attributes;}
        }

        #endregion

        #region Methodes Building

        /// <summary>
        /// This instance is what Attributes returns, so the base class reads and writes these
        /// fields through it.
        /// </summary>
        ConfigParamAttributes _Attributes=new ConfigParamAttributes();





        #endregion

        #region Property definitions
        /// <summary>
        /// IDConfigParam
        /// </summary>
        public int IDConfigParam{get{CheckAttributes("IDConfigParam");return _Attributes.IDConfigParam;}}
        
        
        /// <summary>
        /// Varchar(max) PossibleValues
        /// </summary>
        public string PossibleValues {
            get {
                CheckAttributes("PossibleValues");
                return _Attributes.PossibleValues;
            }
            set {
                // Each setter routes through SetAttrribute with the old and new value, and stores
                // the result.
                _Attributes.PossibleValues = SetAttrribute(_Attributes.PossibleValues, value);
            }
        }
        
        /// <summary>
        /// TypeValue
        /// </summary>
        public int TypeValue {
            get {
                CheckAttributes("TypeValue");
                return _Attributes.TypeValue;
            }
            set {
                _Attributes.TypeValue = SetAttrribute(_Attributes.TypeValue, value);
            }
        }
        
        /// <summary>
        /// DefaultStringValue
        /// </summary>
        public string DefaultStringValue {
            get {
                CheckAttributes("DefaultStringValue");
                return _Attributes.DefaultStringValue;
            }
            set {
                _Attributes.DefaultStringValue = SetAttrribute(_Attributes.DefaultStringValue, value);
            }
        }
        
        /// <summary>
        /// DefaultNumValue
        /// </summary>
        public double DefaultNumValue {
            get {
                CheckAttributes("DefaultNumValue");
                return _Attributes.DefaultNumValue;
            }
            set {
                _Attributes.DefaultNumValue = SetAttrribute(_Attributes.DefaultNumValue, value);
            }
        }
        
        /// <summary>
        /// DefaultLogValue
        /// </summary>
        public short DefaultLogValue {
            get {
                CheckAttributes("DefaultLogValue");
                return _Attributes.DefaultLogValue;
            }
            set {
                _Attributes.DefaultLogValue = SetAttrribute(_Attributes.DefaultLogValue, value);
            }
        }
        
        /// <summary>
        /// DefaultDateValue
        /// </summary>
        public DateTime DefaultDateValue {
            get {
                CheckAttributes("DefaultDateValue");
                return _Attributes.DefaultDateValue;
            }
            set {
                _Attributes.DefaultDateValue = SetAttrribute(_Attributes.DefaultDateValue, value);
            }
        }
        
        /// <summary>
        /// IDConfigParamGroup
        /// </summary>
        public int IDConfigParamGroup {
            get {
                CheckAttributes("IDConfigParamGroup");
                return _Attributes.IDConfigParamGroup;
            }
            set {
                _Attributes.IDConfigParamGroup = SetAttrribute(_Attributes.IDConfigParamGroup, value);
            }
        }
        
 
        /// <summary>
        /// Gets the ConfigParamValue collection.
        /// </summary>
        ConfigParamValueCollection ConfigParamValues 
        {
            get 
            {
                // Returns the field as it is. This getter does not create the collection.
                return _ConfigParamValues;
            }
        }
        #endregion
    }
}
