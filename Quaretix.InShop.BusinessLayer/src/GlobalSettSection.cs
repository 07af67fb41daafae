/*
 * Represents one section of global settings together with its sub-sections and their values, and
 * looks up, creates and changes those values. A section is loaded either by primary key or by
 * section name. Loading by name first asks the business cache for a primary key stored under that
 * name, and only on a miss queries the settings module, then caches the key and data for 20
 * minutes. Sub-sections are loaded lazily through GlobalSettSubSectionCollection. In server mode
 * outside exchange, FindValue answers from a lowercase "subsection:key" dictionary built once from
 * all values; SetValue keeps it in step, and AddNewSubSection and ClearTable discard it so the
 * next lookup rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {
  public class GlobalSettSection : ISObjectBase, Quaretix.InShop.Misc.General.ISettingSection {
      /// <summary>
      /// Raw column values of the section, handed to the base class through the Attributes override
      /// so the base reads and writes through this instance.
      /// </summary>
      private GlobalSettSectionAttributes _Attributes = new GlobalSettSectionAttributes();

      /// <summary>
      /// Created on first access of the GlobalSettSubSectionCollection property; SaveAttrs and
      /// GetPropertiesState read this field directly, so an untouched section does not force its
      /// sub-sections to load.
      /// </summary>
      private GlobalSettSubSectionCollection _GlobalSettSubSectionCollection = null;

      //dictionary of setting values, key is SubSectionName:ValueKey
      private Dictionary<string, GlobalSettValue> _valuesTable = null;


      #region Class Properties
      #region exchanged properties
      /// <summary>
      /// Read-only and returned without CheckAttributes, unlike SectionCode.
      /// </summary>
      public int IDGlobalSettSection {
          get {
              return _Attributes.IDGlobalSettSection;
          } // get
      } // IDGlobalSettSection

      public string SectionCode {
          get {
              CheckAttributes("SectionCode");
              return _Attributes.SectionCode;
          } // get
          set {
              _Attributes.SectionCode = SetAttrribute(_Attributes.SectionCode, value);
          } // Attributes SectionCode

      } // SectionCode

      /// <summary>
      /// Created on first read with this section as owner; later reads return the same instance.
      /// </summary>
      [ExchangeAttrs(true, "GlobalSettSection")]
      public GlobalSettSubSectionCollection GlobalSettSubSectionCollection {
          get {
              if (_GlobalSettSubSectionCollection == null) {
                  _GlobalSettSubSectionCollection =
                      new GlobalSettSubSectionCollection(_BusinessCore, "GlobalSettSubSectionCollection", this);
              } // if
              return _GlobalSettSubSectionCollection;
          } // get
      } // GlobalSettSubSectionCollection

      #endregion
      #endregion

      #region Constructors
      #region calls base constructor

      public GlobalSettSection(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) {
      } // GlobalSettSection

      /// <summary>
      /// Passes the GLOBALSETTSECTION object type to the base, which the primary-key constructor
      /// above does not.
      /// </summary>
      public GlobalSettSection(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.GLOBALSETTSECTION, inBusinessCore) { } // GlobalSettSection

      public GlobalSettSection(BusinessCore inBusinessCore
                               , Quaretix.InShop.MicroCore.ObjectData Data, string Property
        ) : base(inBusinessCore, Data, Property) {
      } // GlobalSettSection

      /// <summary>
      /// Loads through an external ID within the given nest; InvokeErrorOnMissing is passed
      /// unchanged to the base.
      /// </summary>
      public GlobalSettSection(BusinessCore inBusinessCore
                                , string inExternalID, int NestID
                                , bool InvokeErrorOnMissing
                              )
          : base((int)ISObjectTypeEnum.GLOBALSETTSECTION, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) {

      } // GlobalSettSection
      #endregion


     /// <summary>
     /// Sets _BusinessCore before LoadBySection because the cache lookup, the module and
     /// GetProcedure all use it; no base constructor with arguments is called, so loading rests
     /// entirely on LoadBySection.
     /// </summary>
     public GlobalSettSection(BusinessCore inBusinessCore, string Section) {
       _BusinessCore = inBusinessCore;
       LoadBySection(Section);
     } // GlobalSettSection - alternate constructor

    /// <summary>
    /// Example: a first call for "WATERMARKING" misses the cache, reads the row through the
    /// "SECTION" procedure and caches its primary key under that name; a second call within 20
    /// minutes gets the key from the cache and goes through LoadByPrimaryKey instead. Any result
    /// other than FINISHED is turned into an exception by the business core.
    /// </summary>
    protected void LoadBySection(string Section) {
      Quaretix.InShop.MicroCore.RESULT_STATE Result;

      // int.MinValue is the miss value returned by LoadPrimaryKeyForSectionFromCache.
      int PK = LoadPrimaryKeyForSectionFromCache(Section);
      if (PK == int.MinValue) {

        Quaretix.InShop.MicroCore.BaseData Data = AssignDataToMicroCore();

        Quaretix.InShop.MicroCore.GlobalSettingsModule module = _BusinessCore.MicroCore.GlobalSettings;
        Quaretix.InShop.BusinessLayer.BusinessConfig.SimpleProcedure procedure = GetProcedure("SECTION");

        Result = module.ReadSectionByName(Section, ref Data, procedure.SqlName);

        if (Result == Quaretix.InShop.MicroCore.RESULT_STATE.FINISHED) {
          // The mapped tables are assigned first, then the prefix and primary key are read from
          // the same data.
          Data.Data.Tables = procedure.MappedTables;
          _Prefix = GetDataPrefix(Data);
          SetPrimaryKey(Data.Data);

          // Must follow SetPrimaryKey, since the cached value is read from
          // Attributes.GetPrimaryKey().
          SavePrimaryKeyForSectionToCache(Section);
          SaveDataToCache(Data.Data);
        } else {
          throw _BusinessCore.GetExceptionByResult(Result);
        }

      } else {
        LoadByPrimaryKey(PK);
      }
    } // LoadBySection

    // zapsani PK Section GlobalSettingu do cache
    protected void SavePrimaryKeyForSectionToCache(string Key) {
      // The cache bucket is named from the full runtime type name in upper case, e.g.
      // "$$__QUARETIX.INSHOP.BUSINESSLAYER.GLOBALSETTSECTION_BySection_&_", with the section name
      // as key inside it; the entry expires 20 minutes after it is written.
      string Fn = GetType().ToString().ToUpper();
      Fn = string.Format("$$__{0}_BySection_&_", Fn);
      _BusinessCore.Cache.Add(
          Fn, Key, Attributes.GetPrimaryKey()
          , 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20)
      );
    } // SavePrimaryKeyForSectionToCache

    // nacteni PK Section GlobalSettingu z cache
    protected int LoadPrimaryKeyForSectionFromCache(string Key) {
      // Must build the same bucket name as SavePrimaryKeyForSectionToCache, or cached keys are
      // never found.
      string Fn = GetType().ToString().ToUpper();
      Fn = string.Format("$$__{0}_BySection_&_", Fn);

      object obj = _BusinessCore.Cache.Get(Fn, Key, 0, 0, 0, 0, 0);
      // Anything that is not a boxed int, including a missing entry, is reported as int.MinValue.
      if ((obj != null) && (obj is int)) {
        return ((int)obj);
      } else {
        return int.MinValue;
      } // if
    } // LoadPrimaryKeyForSectionFromCache

      #endregion

      #region Class methods
      /// <summary>
      /// The new sub-section is owned by this section; the lookup dictionary is dropped so the next
      /// FindValue rebuilds it with the new sub-section included.
      /// </summary>
      public GlobalSettSubSection AddNewSubSection() {
          GlobalSettSubSection oObj = new GlobalSettSubSection(_BusinessCore, this);
          this.GlobalSettSubSectionCollection.Add(oObj);
          ClearTable();
          return oObj;
      } // AddNewSubSection

      /// <summary>
      /// clear the dictionary 
      /// because of uptodat purpose but caching is highly recommended :-)
      /// </summary>
      public void ClearTable() {
        _valuesTable = null;
      }

      /// <summary>
      /// Keeps an already built lookup dictionary in step with SetValue by overwriting or adding
      /// the lowercased key, e.g. ("Mail", "Host") becomes "mail:host"; while the dictionary is
      /// null nothing is stored here.
      /// </summary>
      private void addToValuesTable(string subSection, string valueKey, GlobalSettValue value) {
        if (_valuesTable != null) {
          //for case insensitivity of key
          string key = subSection.ToLower() + ":" + valueKey.ToLower();
          if (_valuesTable.ContainsKey(key))
            _valuesTable[key] = value;
          else
            _valuesTable.Add(key, value);
        }
      }

      /// <summary>
      /// load all setting values to dictionary
      /// </summary>
      private void loadValuesTable() {
        // An existing dictionary is cleared and reused, so every entry comes from this one pass.
        if (_valuesTable == null)
          _valuesTable = new Dictionary<string, GlobalSettValue>();
        else
          _valuesTable.Clear();

        // Reads all values of the section at once through a collection named "AllValues" with this
        // section as owner, instead of walking the sub-section graph.
        GlobalSettValueCollection valCol = new GlobalSettValueCollection(_BusinessCore, "AllValues", this);
        for (int i = 0; i < valCol.Count; i++) {
          GlobalSettValue val = valCol[i];
          
          string key = val.GlobalSettSubSection.SubSectionCode + ":" + val.KeyName;
          key = key.ToLower();  //for case insensitivity
          // Add throws ArgumentException if two values map to the same lowercased key.
          _valuesTable.Add(key, val);
        }
      }


      /// <summary>
      /// Returns the value converted by GetSettValue, or null when the sub-section or key is
      /// absent. Server mode outside exchange reads the dictionary, which is refreshed only by
      /// SetValue on this object or by ClearTable; other modes search the loaded sub-sections and
      /// delegate to the first one whose code matches ignoring case.
      /// </summary>
      public object FindValue(string SubSection, string Key) {
        if (!_BusinessCore.ForExchange && _BusinessCore.ServerMode) {
          // in Validate mode we use dictionary of values
          // we take values by fast algorithm 
          // b. but not updated in case whole values changes

          if (_valuesTable == null)
            loadValuesTable();

          // Same lowercasing as loadValuesTable, so "Mail" and "HOST" find the entry stored as
          // "mail:host".
          string key = (SubSection + ":" + Key).ToLower();  //for case insensitivity
          if (_valuesTable.ContainsKey(key))
            return _valuesTable[key].GetSettValue();
          else
            return null;
        }
        else {
          // in the other cases we use the BO graph
          for (int i = 0; i < this.GlobalSettSubSectionCollection.Count; i++) {
            // Only the first matching sub-section is consulted; if it lacks the key, its
            // GetSettValue result is returned without trying others.
            if (this.GlobalSettSubSectionCollection[i].SubSectionCode.ToLower().CompareTo(SubSection.ToLower()) == 0) {
              return this.GlobalSettSubSectionCollection[i].GetSettValue(Key);
            } // if
          } // noi for
          return null;
        }
      } //FindValue

    /// <summary>
    /// Walks the loaded sub-sections in every mode and returns the GlobalSettValue itself rather
    /// than its converted value; null when no sub-section code matches.
    /// </summary>
    public GlobalSettValue FindSettValueObject(string SubSection, string Key) {
      for (int i = 0; i < this.GlobalSettSubSectionCollection.Count; i++) {
        if (this.GlobalSettSubSectionCollection[i].SubSectionCode.ToLower().CompareTo(SubSection.ToLower()) == 0) {
          return this.GlobalSettSubSectionCollection[i].GetSettValueObject(Key);
        } // if
      } // noi for
      return null;
    } //FindSettValueObject

    /// <summary>
    /// Set new value of attribute or creates new sub-attribute if needed
    /// </summary>
    /// <param name="SubSection">Name of sub-section</param>
    /// <param name="Key">Name of value key</param>
    /// <param name="Value">New value of attribute</param>
    public void SetNewValue(string SubSection, string Key, Object Value) {
      // Calls SetValue and discards the returned value object.
      SetValue(SubSection, Key, Value);
    }

		/// <summary>
		/// Set new value of attribute or creates new sub-attribute if needed
		/// </summary>
		/// <param name="SubSection">Name of sub-section</param>
		/// <param name="Key">Name of value key</param>
		/// <param name="Value">New value of attribute</param>
		/// <returns>GlobalSettValue object</returns>
		public GlobalSettValue SetValue(string SubSection, string Key, Object Value) {
			GlobalSettValue val = null;
			GlobalSettSubSection subSec = null;
			//check if exists
      int i = 0;
			// Sub-section match ignores case; a missing sub-section is never created here, only a
			// missing value inside an existing one.
			for(;i< this.GlobalSettSubSectionCollection.Count; i++) {
				if (this.GlobalSettSubSectionCollection[i].SubSectionCode.ToLower().CompareTo(SubSection.ToLower()) == 0) {
					subSec = this.GlobalSettSubSectionCollection[i];
          break;
				} // if
			} // noi for

			//sub-subsection not exists
			if(subSec == null)
				throw new Quaretix.InShop.Misc.Exceptions.EGlobalSetSubSectionMissing();

      i = 0;
      // Key match also ignores case, and the first match wins.
      for (; i < subSec.Values.Count; i++) {
        if (subSec.Values[i].KeyName.ToLower() == Key.ToLower()) {
          val = subSec.Values[i];
          break;
        }
      }
      
      //value not exists - then create it
      if (val == null) {
        // A new value keeps Key as the caller spelled it.
        val = new GlobalSettValue(_BusinessCore, subSec, Key);
        subSec.Values.Add(val);
      }
      
      //set value
			val.Value = val.SetValue(Value);
			// Records the runtime type name, e.g. "System.Int32" for a boxed int, so Value must
			// not be null.
			val.ValueType = Value.GetType().ToString();

      //add/modify into Table
      addToValuesTable(SubSection, Key, val);

      return val;
		} // SetValue

      /// <summary>
      /// Saves the section's own attributes first, then the sub-sections, but only if their
      /// collection was ever created.
      /// </summary>
      protected override void SaveAttrs(bool CheckVersion) {
          base.SaveAttrs(CheckVersion);
          if (_GlobalSettSubSectionCollection != null) {
              GlobalSettSubSectionCollection.SaveCollection(CheckVersion);
          } // if
      } // SaveAttrs

      /// <summary>
      /// Any change reported for the sub-section collection marks the section UPDATED even when its
      /// own attributes are UNCHANGED.
      /// </summary>
      protected override EnumSaveState GetPropertiesState() {
          EnumSaveState ret = base.GetPropertiesState();
          ret = WriteCollectionToSaveInfos(_GlobalSettSubSectionCollection, "GlobalSettSubSectionCollection")
              == EnumSaveState.UNCHANGED ? ret : EnumSaveState.UPDATED;
          return ret;
      } // GetPropertiesState
      #endregion

      #region 	abstract Base Class override methods

      protected override BaseAttributes Attributes {
          get {
              return _Attributes;
          } // get
      } // Attributes

      /// <summary>
      /// The same micro-core settings module serves the base loads and LoadBySection.
      /// </summary>
      protected override BaseModule Get_Module() {
          return _BusinessCore.MicroCore.GlobalSettings;
      } // Get_Module

      #endregion


    #region picture support

    /// <summary>
    /// Exact, case-sensitive comparison; only the "WATERMARKING" section gets the extra picture
    /// properties.
    /// </summary>
    public bool SupportPictures
    {
      get { return SectionCode == "WATERMARKING"; }
    }

    /// <summary>
    /// Case-insensitive match on SubSectionCode; returns the first match or null.
    /// </summary>
    public GlobalSettSubSection FindSubSection(string SubSectionCode)
    {
      for (int i = 0; i < this.GlobalSettSubSectionCollection.Count; i++)
      {
        if (this.GlobalSettSubSectionCollection[i].SubSectionCode.ToLower() == SubSectionCode.ToLower())
          return this.GlobalSettSubSectionCollection[i];
      }
      return null;
    }

    /// <summary>
    /// pictures in this section, when SupportPictures -> include pictures from corresponding section
    /// </summary>
    public override PictureInfo[] GetPictureInfos()
    {
      // The section's own pictures come first, followed by those reported by the watermarking
      // helper.
      PictureInfo[] arr = base.GetPictureInfos();
      if (SupportPictures)
      {
        ISectionWithPictures section = getSectionWithPictures();
        if (section != null)
        {
          List<PictureInfo> list = new List<PictureInfo>();
          list.AddRange(arr);
          list.AddRange(section.GetPictureInfos()); // ISectionWithPictures pridava info o navic
          return list.ToArray();
        }
      }
      return arr;
    }

    /// <summary>
    /// Properties recognised by IsFilesProp belong to the section itself; any other property goes
    /// to the watermarking helper when supported, and otherwise falls back to the base.
    /// </summary>
    public override string GetPictureGuid(string Property)
    {
      if (IsFilesProp(Property))
      {
        return base.GetPictureGuid(Property);
      }
      else
      {
        // jiny property -> pokud je podporovano vracet odpovidajici section
        if (SupportPictures)
        {
          ISectionWithPictures section = getSectionWithPictures();
          if (section != null)
          {
            return section.GetPictureGuid(Property);
          }
        }
        return base.GetPictureGuid(Property); // jen na pokryti vsech moznosti
      }
    }

    /// <summary>
    /// A new WatermarkingSection wrapping this section is built on every call; no helper instance
    /// is kept between calls.
    /// </summary>
    private ISectionWithPictures getSectionWithPictures()
    {
      if (this.SectionCode == "WATERMARKING")
      {
        return new WatermarkingSection(this);
      }
      else
        return null;
    }

    /// <summary>
    /// Unlike the getters, a non-file property with no helper is ignored rather than passed to the
    /// base.
    /// </summary>
    public override void SetPictureGuid(string Property, string guid)
    {
      if (IsFilesProp(Property)) // atributy _section_
      {
        base.SetPictureGuid(Property, guid);
      }
      else  // jiny property -> pokud je podporovano vracet odpovidajici section
      {
        if (SupportPictures)
        {
          ISectionWithPictures section = getSectionWithPictures();
          if (section != null)
          {
            section.SetPictureGuid(Property, guid);
          }
        }
      }
    }

    public override int GetPictureType(string Property)
    {
      if (IsFilesProp(Property))
      {
        return base.GetPictureType(Property);
      }
      else
      {
        // jiny property -> pokud je podporovano vracet odpovidajici section
        if (SupportPictures)
        {
          ISectionWithPictures section = getSectionWithPictures();
          if (section != null)
          {
            return section.GetPictureType(Property);
          }
        }
        return base.GetPictureType(Property);
      }
    }

    public override int GetPictureSubLevel(string Property)
    {
      if (IsFilesProp(Property))
        return base.GetPictureSubLevel(Property);
      else// jiny property -> pokud je podporovano vracet odpovidajici section
      {
        if (SupportPictures)
        {
          ISectionWithPictures section = getSectionWithPictures();
          if (section != null)
          {
            return section.GetPictureSubLevel(Property);
          }
        }
        return base.GetPictureSubLevel(Property);
      }
    }
    
    /// <summary>
    /// For a non-file property with no helper, a fixed level of 10 is returned instead of the base
    /// value.
    /// </summary>
    public override int GetPictureLevel(string Property)
    {
      if (IsFilesProp(Property))
        return base.GetPictureLevel(Property);
      else// jiny property -> pokud je podporovano vracet odpovidajici section
      {
        if (SupportPictures)
        {
          ISectionWithPictures section = getSectionWithPictures();
          if (section != null)
          {
            return section.GetPictureLevel(Property);
          }
        }
        return 10; //jen jako info
      }
    }
#endregion

  } // class GlobalSettSection
}
