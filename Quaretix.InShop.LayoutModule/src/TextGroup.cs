using System;
using System.Collections.Generic;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Attributes for Module TextGroup
    /// </summary>
    public class TextGroupAttributes: ISObjectBaseAttributes
    {
        /// <summary>
        /// Returns PrimaryKey of the instance.
        /// </summary>
        /// <returns>The value of the primary key of this instance.</returns>
        public override int GetPrimaryKey()
        {
            return IDTextGroup;
        }

        /// <summary>
        /// Sets primary key value on this instance
        /// </summary>
        /// <param name="Value">Value of the primary key of this instance.</param>
        public override void SetPrimaryKey(int Value)
        {
            IDTextGroup=Value;
        }
        public int	IDTextGroup=int.MinValue;
        public int	Priority=int.MinValue;
        public int	OrderPriority=int.MinValue;
        
    };


    ///<summary>
    /// InShopModule TextGroup
    ///</summary>
    public class TextGroup: ISObjectBase
    {
        #region Child collections
        UserTextInTextGroupCollection			_UserTextInTextGroups;
        BuiltUserTextInTextGroupCollection	_BuiltUserTextInTextGroups;

        AllUserTextForGroupCollection _AllUserTexts;
        UserTextForGroupCollection _SelectedUserTexts;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="PrimaryKey">Primary key to Table TextGroup, field IDTextGroup</param>
        public TextGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="inExternalID">Primary key to Table ISObject, field TextID</param>
        /// <param name="NestID">Nest ID, which is used to get the correct InShop object</param>
        /// <param name="InvokeErrorOnMissing">Defines, whether exception should be raised if TextID was not found in ISObject table. If false, then base constructor is called.</param>
        public TextGroup(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base(5008, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        /// <param name="Data">Preloaded ObjectData</param>
        /// <param name="Property">Property, where the current instance should be set to</param>
        public TextGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inBusinessCore">InShop BusinessCore</param>
        public TextGroup(BusinessCore inBusinessCore) : base(5008, inBusinessCore)
        {
        }

        #region Base attributes
        /// <summary>
        /// ISObjectBaseAttributes
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        #endregion

        #region Methodes Building

        TextGroupAttributes _Attributes=new TextGroupAttributes();

        ///<summary>Last SelectedUserTexts loaded ProfileID</summary>
        int LastIDProfileForTextGroup = int.MinValue;
        ///<summary>Last SelectedUserTexts loaded IDLanguage</summary>
        int LastIDLanguageForTextGroup = int.MinValue;

        /// <summary>
        ///Calls a base Save attribute and save own collection
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // Own attributes are saved first, then the link collections. Each link collection is
            // saved only if it was ever created.
            base.SaveAttrs (CheckVersion);
            if(_UserTextInTextGroups!=null)_UserTextInTextGroups.SaveCollection(CheckVersion);
            if(_BuiltUserTextInTextGroups!=null)_BuiltUserTextInTextGroups.SaveCollection(CheckVersion);

        }

        /// <summary>
        /// Returns object status on properties
        /// </summary>
        /// <returns>Object status according to <b>EnumSaveState</b>.</returns>
        protected override EnumSaveState GetPropertiesState ()
        {
            EnumSaveState ExisState=base.GetPropertiesState();
            // For each collection, only an UNCHANGED result keeps the current state. Any other
            // result gives UPDATED. The second line applies the same rule to the result of the
            // first.
            ExisState=((WriteCollectionToSaveInfos(_UserTextInTextGroups,"UserTextInTextGroups")==EnumSaveState.UNCHANGED))?ExisState:EnumSaveState.UPDATED;
            ExisState=((WriteCollectionToSaveInfos(_BuiltUserTextInTextGroups,"BuiltUserTextInTextGroups")==EnumSaveState.UNCHANGED))?ExisState:EnumSaveState.UPDATED;
            return ExisState;
        }
        
        
        /// <summary>
        /// Adds text to this group
        /// </summary>
        /// <param name="txt">Text to add</param>
        public void Add(UserText txt)
        {
            // Adding creates a link row and also appends the text to both in-memory lists, so they
            // show it before reloading. There is no duplicate check, so adding the same text twice
            // gives two links.
            UserTextInTextGroup li = new UserTextInTextGroup(_BusinessCore);

            li.UserText = txt;
            li.TextGroup = this;

            UserTextInTextGroups.Add(li);

            this.AllUserTexts.Add(txt);
            this.SelectedUserTexts.Add(txt);
        }
        /// <summary>
        /// Removes text from text group
        /// </summary>
        /// <param name="txt">Specifies removed text</param>
        public void Remove(UserText txt) 
        {
            // Each list is searched separately by IDUserText, and only the first match in each is
            // removed. A text missing from one list does not stop removal from the others.
            for (int i = 0; i < AllUserTexts.Count; i++)
            {
                if (((UserText)AllUserTexts[i]).IDUserText == txt.IDUserText)
                {
                    AllUserTexts.Remove(i);
                    break;
                }
            }

            for (int i = 0; i < SelectedUserTexts.Count; i++)
            {
                if (((UserText)SelectedUserTexts[i]).IDUserText == txt.IDUserText)
                {
                    SelectedUserTexts.Remove(i);
                    break;
                }
            }

            for (int i = 0; i < UserTextInTextGroups.Count; ++i) 
            {
                // Reading UserText here can lazy-load each link's text during the scan.
                if (((UserTextInTextGroup)UserTextInTextGroups[i]).UserText.IDUserText == txt.IDUserText) 
                {
                    UserTextInTextGroups.Remove(i);
                    // Returning here only ends the method. All three lists have already been
                    // handled at this point.
                    return;
                }
            }
        }
        #endregion

        #region Property definitions
        /// <summary>
        /// IDTextGroup
        /// </summary>
        public int IDTextGroup{get{CheckAttributes("IDTextGroup");return _Attributes.IDTextGroup;}}
        
        
        /// <summary>
        /// Priority
        /// </summary>
        public int Priority {
            get {
                CheckAttributes("Priority");
                return _Attributes.Priority;
            }
        }
        
        
        /// <summary>
        /// OrderPriority
        /// </summary>
        public int OrderPriority {
            get {
                CheckAttributes("OrderPriority");
                return _Attributes.OrderPriority;
            }
            set {
                _Attributes.OrderPriority = SetAttrribute(_Attributes.OrderPriority, value);
            }
        }
        
        /// <summary>
        /// Code of the group.
        /// </summary>
        public string TextID
        {
            get
            {
                return ISObject.TextID;
            }
            set
            {
                ISObject.TextID = value;
            }
        }

        /// <summary>
        /// Returns collection of UserTextInTextGroups
        /// </summary>
        [ExchangeAttrs(true,"TextGroup")]
        public UserTextInTextGroupCollection UserTextInTextGroups 
        {
            get 
            {
                if (_UserTextInTextGroups==null)
                    _UserTextInTextGroups=new UserTextInTextGroupCollection(_BusinessCore,"UserTextInTextGroupCollection",this);
                return _UserTextInTextGroups;
            }
        }
        

        /// <summary>
        /// Returns collection of built UserTextInTextGroups
        /// </summary>
        [ExchangeAttrs(true,"TextGroup")]
        public BuiltUserTextInTextGroupCollection BuiltUserTextInTextGroups
        {
            get 
            {
                if (_BuiltUserTextInTextGroups==null)
                    _BuiltUserTextInTextGroups=new BuiltUserTextInTextGroupCollection(_BusinessCore,"BuiltUserTextInTextGroupCollection",this);
                return _BuiltUserTextInTextGroups;
            }
        }
        
        
        /// <summary>
        /// Gets all user texts of this group.
        /// </summary>
        public AllUserTextForGroupCollection AllUserTexts
        {
            get
            {
                if (_AllUserTexts == null)
                    _AllUserTexts = new AllUserTextForGroupCollection(_BusinessCore, "AllUserTextForGroupCollection", this);
                return _AllUserTexts;
            }
        }

        /// <summary>
        /// Gets user texts by Active profile and language
        /// </summary>
        /// <remarks>Regenerated after profile or language change</remarks>
        public UserTextForGroupCollection SelectedUserTexts
        {
            get
            {
                // Rebuilt when the active profile or language differs from the last build. Reading
                // it after switching either one therefore always gives a fresh filtered
                // collection.
                if (_SelectedUserTexts == null
                    || LastIDProfileForTextGroup != ((Profile)_BusinessCore.ActiveProfile).IDProfile
                    || LastIDLanguageForTextGroup != _BusinessCore.ActiveLanguage.IDLanguage
                    )
                {
                    // The keys are recorded before the new collection is built, so the next read
                    // compares against the current profile and language.
                    LastIDProfileForTextGroup = ((Profile)_BusinessCore.ActiveProfile).IDProfile;
                    LastIDLanguageForTextGroup = _BusinessCore.ActiveLanguage.IDLanguage;

                    _SelectedUserTexts = new UserTextForGroupCollection(_BusinessCore, "UserTextForGroupCollection", this);

                    WhereFilterValue fv;
                    // Two Equals filters restrict the collection to the active profile ID and the
                    // active language ID.
                    fv = ((FilterBindOperator)_SelectedUserTexts.DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("IDProfile"));
                    fv.Value = ((Profile)_BusinessCore.ActiveProfile).IDProfile;
                    fv.CompareOperator = EnumCompareOperator.ISEQUAL;
                    fv = ((FilterBindOperator)_SelectedUserTexts.DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("IDLanguage"));
                    fv.Value = _BusinessCore.ActiveLanguage.IDLanguage;
                    fv.CompareOperator = EnumCompareOperator.ISEQUAL;
                }
                return _SelectedUserTexts;
            }
        }

        /// <summary>
        /// Gets userText object associated with textIdentifier from current profile and language
        /// </summary>
        /// <param name="TextIdentifier">'Label' of text</param>
        /// <returns>UserText in current profile and language</returns>
        public UserText GetUserText(string TextIdentifier)
        {
            // Looks up through AllUserTexts, not SelectedUserTexts, so the profile and language
            // cache above is not consulted.
            return this.AllUserTexts.GetUserText(TextIdentifier);
        }


        #endregion

    }

}
