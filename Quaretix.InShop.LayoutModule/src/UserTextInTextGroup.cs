using System;
using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Attributes for Module UserTextInTextGroup
    /// </summary>
    public class UserTextInTextGroupAttributes: BaseAttributes
    {
        /// <summary>
        /// Returns PrimaryKey of the instance.
        /// </summary>
        /// <returns>The value of the primary key of this instance.</returns>
        public override int GetPrimaryKey()
        {
            return IDUserTextInTextGroup;
        }

        /// <summary>
        /// Sets primary key value on this instance
        /// </summary>
        /// <param name="Value">Value of the primary key of this instance.</param>
        public override void SetPrimaryKey(int Value)
        {
            IDUserTextInTextGroup=Value;
        }
        /// <summary>
        /// int.MinValue marks an unset key or reference. UserText and TextGroup setters write
        /// int.MinValue when given null.
        /// </summary>
        public int IDUserTextInTextGroup=int.MinValue;
        public int	IDUserText=int.MinValue;
        public int	IDTextGroup=int.MinValue;
        
    };


    ///<summary>
    /// InShopModule UserTextInTextGroup
    ///</summary>
    public class UserTextInTextGroup: BaseBusinessObject
    {
        #region Child objects
        UserText	_UserText;
        TextGroup	_TextGroup;
        #endregion

        UserTextInTextGroupAttributes _Attributes=new UserTextInTextGroupAttributes();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="PrimaryKey">Primary key to Table UserTextInTextGroup, field IDUserTextInTextGroup</param>
        public UserTextInTextGroup(BusinessCore inBusinessCore,int PrimaryKey):base(inBusinessCore,PrimaryKey)
        {
        }

        /// <summary>
        /// Constructor used by Build.
        /// </summary>
        public UserTextInTextGroup(BusinessCore inBusinessCore,ObjectData Data,string Property):base(inBusinessCore,Data,Property)
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        public UserTextInTextGroup(BusinessCore inBusinessCore):base(inBusinessCore)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="propertyInfos">Value of one item of property type, which is primary key for instance</param>
        /// <param name="KeyObjects">Values of base objects conforming propertieInfos</param>
        public UserTextInTextGroup(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos,BaseBusinessObject[] KeyObjects):base(inBusinessCore,propertyInfos,KeyObjects)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="propertyInfos">Value of one item of property type, which is primary key for instance</param>
        /// <param name="KeyObjects">Values of base objects conforming propertyInfos</param>
        public UserTextInTextGroup(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos,Object[] KeyObjects):base(inBusinessCore,propertyInfos,KeyObjects)
        {
        }

        #region Base attributes
        /// <summary>
        /// BaseAttributes
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get {return _Attributes;}
        }

        #endregion
        #region Property definitions
        /// <summary>
        /// IDUserText
        /// </summary>
        public int IDUserText{get{CheckAttributes("IDUserText");return _Attributes.IDUserText;}}
        
        
        /// <summary>
        /// IDTextGroup
        /// </summary>
        public int IDTextGroup{get{CheckAttributes("IDTextGroup");return _Attributes.IDTextGroup;}}
        
        /// <summary>
        /// IDUserTextInTextGroup
        /// </summary>
        public int IDUserTextInTextGroup {
            get {
                CheckAttributes("IDUserTextInTextGroup");
                return _Attributes.IDUserTextInTextGroup;
            }
            set {
                _Attributes.IDUserTextInTextGroup = SetAttrribute(_Attributes.IDUserTextInTextGroup, value);
            }
        }
        
        /// <summary>
        /// Get or set UserText object. Object is lazy-loaded when a getter is called.
        /// </summary>
        public UserText UserText 
        {
            get 
            {
                // The loaded object is cached in _UserText. Later reads pass the cache back to
                // GetPropertyValue together with the current IDUserText.
                return _UserText=(UserText)GetPropertyValue("UserText", _UserText, IDUserText);
            }
            set 
            { 
                // SetProperty receives _Attributes.IDUserText by ref, so assigning an object also
                // rewrites the foreign key. Null sets it to int.MinValue.
                _UserText=(UserText)SetProperty(_UserText, value, ref _Attributes.IDUserText, value!=null ? value.IDUserText : int.MinValue);
            }
        }
        
        /// <summary>
        /// Get or set TextGroup object. Object is lazy-loaded when a getter is called.
        /// </summary>
        public TextGroup TextGroup 
        {
            get 
            {
                return _TextGroup=(TextGroup)GetPropertyValue("TextGroup", _TextGroup, IDTextGroup);
            }
            set 
            { 
                // Same as UserText: the IDTextGroup foreign key follows the assigned object, or
                // becomes int.MinValue for null.
                _TextGroup=(TextGroup)SetProperty(_TextGroup, value, ref _Attributes.IDTextGroup, value!=null ? value.IDTextGroup : int.MinValue);
            }
        }
        #endregion
    }
}
