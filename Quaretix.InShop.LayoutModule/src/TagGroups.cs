using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Attributes for Module TagGroups
    /// </summary>
    public class TagGroupsAttributes: ISObjectBaseAttributes
    {
        /// <summary>
        /// Returns PrimaryKey of the instance.
        /// </summary>
        /// <returns>The value of the primary key of this instance.</returns>
        public override int GetPrimaryKey()
        {
            // The primary key is the IDTagGroups field. GetPrimaryKey and SetPrimaryKey must stay
            // in step with it.
            return IDTagGroups;
        }

        /// <summary>
        /// Sets primary key value on this instance
        /// </summary>
        /// <param name="Value">Value of the primary key of this instance.</param>
        public override void SetPrimaryKey(int Value)
        {
            IDTagGroups=Value;
        }
        /// <summary>
        /// int.MinValue marks a key or priority that has not been set yet. Keep it that way for new
        /// instances, because 0 could be a real value.
        /// </summary>
        public int	IDTagGroups=int.MinValue;
        public string	Name=String.Empty;
        public string	Description=String.Empty;
        public int	Priority=int.MinValue;
    };

    ///<summary>
    /// InShopModule TagGroups
    ///</summary>
    public class TagGroups: ISObjectBase
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="PrimaryKey">Primary key of the instance</param>
        public TagGroups(BusinessCore inBusinessCore,int PrimaryKey):base(inBusinessCore,PrimaryKey)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        public TagGroups(BusinessCore inBusinessCore):base(5021,inBusinessCore)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="Data">Preloaded ObjectData</param>
        /// <param name="Property">Property, where the current instance should be set to</param>

        public TagGroups(BusinessCore inBusinessCore,ObjectData Data,string Property):base(inBusinessCore,Data,Property)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="inExternalID">Primary key to Table ISObject, field TextID</param>
        /// <param name="NestID">Nest ID, which is used to get the correct InShop object</param>
        /// <param name="InvokeErrorOnMissing">Defines, whether exception should be raised if TextID was not found in ISObject table. If false, then base constructor is called.</param>
        public TagGroups(BusinessCore inBusinessCore,string inExternalID,int NestID,bool InvokeErrorOnMissing):base(5021,inBusinessCore,inExternalID,NestID, InvokeErrorOnMissing)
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
        TagGroupsAttributes _Attributes=new TagGroupsAttributes();

        /// <summary>
        ///Calls a base Save attribute and save own collection
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // Own attributes are saved first, then the tags. Tags are saved only if the Tags
            // collection was ever created, so saving never loads or creates an empty collection.
            base.SaveAttrs (CheckVersion);
            if(_Tags!=null) _Tags.SaveCollection(CheckVersion);

        }

        /// <summary>
        /// Creates the tag within this object.
        /// </summary>
        public void CreateTag()
        {
            // The new Tag keeps a back reference to this group and is added to Tags. Tags is
            // created on demand if needed. The Tag is also kept in _Tag, so only the most recently
            // created one is held there.
            _Tag=new Tag(_BusinessCore);
            _Tag.Tag=this;
            Tags.Add(_Tag);
        }
        #endregion

        #region Property definitions
        /// <summary>
        /// IDTagGroups
        /// </summary>
        public int IDTagGroups{get{CheckAttributes("IDTagGroups");return _Attributes.IDTagGroups;}}
        
        
        /// <summary>
        /// TextID
        /// </summary>
        public string Code {
            // Code is read from and written to ISObject.TextID, not _Attributes. It therefore does
            // not pass through SetAttrribute like Name or Priority.
            get {
                return ISObject.TextID;
            }
            set {
                ISObject.TextID = value;
            }
        }
        
        /// <summary>
        /// Language dependent name of the instance.
        /// </summary>
        public string Name {
            get {
                CheckAttributes("Name");
                return _Attributes.Name;
            }
            set {
                // SetAttrribute receives the old and new value. Its result becomes the stored
                // value.
                _Attributes.Name = SetAttrribute(_Attributes.Name, value);
            }
        }
        
        /// <summary>
        /// Priority
        /// </summary>
        public int Priority {
            get {
                CheckAttributes("Priority");
                return _Attributes.Priority;
            }
            set {
                _Attributes.Priority = SetAttrribute(_Attributes.Priority, value);
            }
        }
        /// <summary>
        /// Returns object status on properties
        /// </summary>
        /// <returns>Object status according to <b>EnumSaveState</b>.</returns>
        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState ExisState=base.GetPropertiesState();
            // Only a Modified result from the Tags collection keeps the base state. Any other
            // result from WriteCollectionToSaveInfos, including one for a null collection, gives
            // ModifiedIO.
            ExisState=((WriteCollectionToSaveInfos(_Tags,"Tags")==EnumSaveState.UNCHANGED))?ExisState:EnumSaveState.UPDATED;
            return ExisState;
        }
        

        
        
        /// <summary>
        /// Language dependent description.
        /// </summary>
        public string Description {
            get {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set {
                _Attributes.Description = SetAttrribute(_Attributes.Description, value);
            }
        }

        /// <summary>
        /// Gets the Tags collection.
        /// </summary>
        [ExchangeAttrs(true,"TagGroups")]
        public TagCollection Tags 
        {
            get 
            {
                // Lazily created with this group as owner, so it is bound to the group the first
                // time it is read.
                if (_Tags==null)
                    _Tags=new TagCollection(_BusinessCore,"TagCollection",this);
                return _Tags;
            }
        }
        #endregion

        #region collections
        TagCollection _Tags;
        Tag _Tag;
        #endregion

    }
}
