/*
 * Defines the Nest business object, which exposes a text identifier, data-processing conditions
 * and a short value for using the buying price list, plus an empty NestCollection. A Nest is
 * loaded either by primary key or by a text identity. The identity path asks the micro core's nest
 * module to read the row with the "Identity" procedure, keeps only the primary key and data
 * prefix, and throws the business core's exception for any unfinished result. All Nest
 * constructors are internal, so only this assembly creates nests.
 */
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.BusinessLayer {
  #region Class NestCollection

  /*                                  

    NestCollection                    

  */
  public class NestCollection : BasicCollection {


    /// <summary>
    /// Calls the base parameterless constructor; no core, name or owner is passed.
    /// </summary>
    public NestCollection() {
    } // NestCollection

  } // NestCollection

  #endregion






  #region class Nest

  /*                                 

    Nest                             

  */
  public class Nest : BaseBusinessObject {
      /// <summary>
      /// Created in every constructor, and also by CreateAttributes if still null.
      /// </summary>
      private NestAttributes _Attributes;
      private ISObjectCollection _related_ISObjects;


      #region Class properties
      #region exchanged properties
      public int IDNest {
          get {
              return _Attributes.IDNest;
          } // get
      } // IDNest

      public string TextID {
          get {
              CheckAttributes("TextID");
              return _Attributes.TextID;
          } // get
          set {
              _Attributes.TextID = SetAttrribute(_Attributes.TextID, value);
          } // set
      } // TextID

      public string DataProcessingConditions {
          get {
              CheckAttributes("DataProcessingConditions");
              return _Attributes.DataProcessingConditions;
          } // get
          set {
              _Attributes.DataProcessingConditions = SetAttrribute(_Attributes.DataProcessingConditions, value);
          } // set
      } // DataProcessingConditions

      public short UseBuyingPriceListInPriceCalculations {
          get {
              CheckAttributes("UseBuyingPriceListInPriceCalculations");
              return _Attributes.UseBuyingPriceListInPriceCalculations;
          } // get
          set {
              _Attributes.UseBuyingPriceListInPriceCalculations = SetAttrribute(_Attributes.UseBuyingPriceListInPriceCalculations, value);
          } // set
      } // UseBuyingPriceListInPriceCalculations

      #endregion
      #endregion

      #region 	abstract Base Class override methods

      /// <summary>
      /// Creates attributes only when none exist, so values already present are kept.
      /// </summary>
      protected override void CreateAttributes() {
          if (_Attributes == null) _Attributes = new NestAttributes();
      } // CreateAttributes

      protected override BaseAttributes Attributes {
          get {
              return _Attributes;
          } // get
      } // Attributes

      protected override BaseModule Get_Module() {
          return _BusinessCore.MicroCore.Bases.Nest;
      } // Get_Module

      #endregion

      #region Constructor

      internal Nest(
            BusinessCore inBussinesCore
            , string NestIdentity
        )
            : base(inBussinesCore)
        {
            // Assigned here as well, before LoadByIdentity uses it.
            _BusinessCore = inBussinesCore;

            _SaveState = EnumSaveState.UNREAD;

            _Attributes = new NestAttributes();

            LoadByIdentity(NestIdentity);
        } // Nest

        
      internal Nest(BusinessCore inBussinesCore, int PrimaryKey) : base(inBussinesCore, PrimaryKey) {

          _Attributes = new NestAttributes();
          // The attributes are replaced with a fresh instance just before this load, so the load
          // fills an empty set.
          LoadByPrimaryKey(PrimaryKey);

      } // Nest

      internal Nest(
            BusinessCore inBussinesCore
        ) : base(inBussinesCore)
        {
            _Attributes = new NestAttributes();
        } // Nest

        #region load methods
        protected void LoadByIdentity(string NestIdentity) {
            Quaretix.InShop.MicroCore.RESULT_STATE Result;
            Quaretix.InShop.MicroCore.BaseData Data = AssignDataToMicroCore();

            SimpleProcedure procedure = GetProcedure("Identity");
            // The cast is needed because ReadNestDataByIdentify exists only on NestModule, which
            // is what Get_Module returns.
            Result = ((Quaretix.InShop.MicroCore.Bases.NestModule)Get_Module()).ReadNestDataByIdentify(NestIdentity, ref Data
                , procedure.SqlName
            );

            if (Result == Quaretix.InShop.MicroCore.RESULT_STATE.FINISHED) {
                // No attribute values are copied here; only the mapped tables, prefix and primary
                // key are taken from the result.
                Data.Data.Tables = procedure.MappedTables;
                _Prefix = GetDataPrefix(Data);
                SetPrimaryKey(Data.Data);
            } else {
                throw _BusinessCore.GetExceptionByResult(Result);
            }
        } // LoadByIdentity

        #endregion
        #endregion

    } // class Nest

    #endregion




}
