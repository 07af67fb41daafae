/*
 * Represents one right of a rights holder for a function class, optionally narrowed to a single
 * ISObject, with a boolean Right flag. Besides loading by primary key or from parent data, the
 * internal constructors find the row by holder, function and ISObject through the
 * rights-to-ISObject module. The variants taking a Right value turn a missing row into a new
 * object marked INSERTED with that value; the variants without it let the missing-row exception
 * reach the caller. A null ISObject is sent to the module as int.MinValue.
 */
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {
    #region Class Rights

    /*                                                                                    

      Rights

    */
    public class Rights : BaseBusinessObject {
        /// <summary>
        /// Filled by AssignDataFromMicroCore after a successful LoadByAsociateEntities, or directly
        /// by the constructor when the row is missing.
        /// </summary>
        private Quaretix.InShop.MicroCore.Users.Rights.RightsAttributes _Attributes = new Quaretix.InShop.MicroCore.Users.Rights.RightsAttributes();



        private RightsHolder _RightsHolder;

        private FunctionClass _FunctionClass;

        private ISObjectBase _ISObject;

        #region exchange properties




        public int IDRightsHolder {
            get {
                CheckAttributes();
                return _Attributes.IDRightsHolder;
            } // get
        } // IDRightsHolder

        public int IDISObject {
            get {
                CheckAttributes();
                return _Attributes.IDISObject;
            } // get
        } // IDISObject

        public bool Right {
            get {
                CheckAttributes();
                return _Attributes.Right;
            } // get
            set {
                _Attributes.Right = SetAttrribute(_Attributes.Right, value);
            } // set
        } // Right


        /// <summary>
        /// The holder and function-class fields are assigned only when the constructor creates a
        /// new right; on the loading paths these properties return null.
        /// </summary>
        public RightsHolder RightsHolder {
            get {
                return _RightsHolder;
            } // get
        } // RightsHolder



        public FunctionClass FunctionClass {
            get {
                return _FunctionClass;
            } // get
        } // FunctionClass

        /// <summary>
        /// Unlike the holder and function, the ISObject can be replaced later; the setter changes
        /// only the reference, not IDISObject.
        /// </summary>
        public ISObjectBase ISObject {
            get {
                return _ISObject;
            } // get
            set {
                _ISObject = value;
            } // set
        } // ISObject


        #endregion

        internal Rights(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) {
        } // Rights

        public Rights(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) {
        } // Rights

    /// <summary>
    /// Passes a null ISObject, so the lookup uses int.MinValue as the object ID.
    /// </summary>
    internal Rights(BusinessCore inBusinessCore,
                    RightsHolder inRightHolder,
                    FunctionClass inFunction,
                    bool Right) : this(inBusinessCore, inRightHolder, inFunction, Right, null) { } // Rights

    internal Rights(BusinessCore inBusinessCore, 
                    RightsHolder inRightHolder,
                    FunctionClass inFunction,
                    bool Right,
                    ISObjectBase inISObjectBase) : base(inBusinessCore) {
        try {
          // If the row exists, Right is set after loading so the new value goes through
          // SetAttrribute; if loading throws EdbItmNotExists, the catch builds a new right from
          // the arguments.
          LoadByAsociateEntities(inRightHolder, inFunction, inISObjectBase);
          this.Right = Right;
        } catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists) {
          _Attributes.IDRightsHolder = inRightHolder.IDRightsHolder;
          _RightsHolder = inRightHolder;

          _Attributes.IDFunctionClass = inFunction.IDFunctionClass;
          _FunctionClass = inFunction;

          // int.MinValue stands for no object, the same ID LoadByAsociateEntities sends for a null
          // ISObject.
          _Attributes.IDISObject = inISObjectBase == null ? int.MinValue : inISObjectBase.IDISObject;
          _ISObject = inISObjectBase;

          _Attributes.Right = Right;

          // Marked INSERTED, as an object not read from storage.
          _SaveState = EnumSaveState.INSERTED;
        } // catch
    } // Rights

    internal Rights(BusinessCore inBusinessCore, 
                    RightsHolder inRightHolder,
                    FunctionClass inFunction) : this(inBusinessCore, inRightHolder, inFunction, null) { } // Rights

    internal Rights(BusinessCore inBusinessCore, 
                    RightsHolder inRightHolder,
                    FunctionClass inFunction,
                    ISObjectBase inISObjectBase) : base(inBusinessCore) {
        // No catch here: a missing row surfaces as the exception from GetExceptionByResult.
        LoadByAsociateEntities(inRightHolder, inFunction, inISObjectBase);
    } // Rights


        protected void LoadByAsociateEntities(
            RightsHolder holder, FunctionClass function, ISObjectBase isObjectBase
        ) {
            Quaretix.InShop.MicroCore.RESULT_STATE Result;
            Quaretix.InShop.MicroCore.BaseData Data = AssignDataToMicroCore();

            Quaretix.InShop.MicroCore.Users.Rights.RightsToISObjectModule module =
                _BusinessCore.MicroCore.Users.Rights.RightsToISObject;
            Quaretix.InShop.BusinessLayer.BusinessConfig.SimpleProcedure procedure =
                GetProcedure("LoadByBindEntitites");

            // Example: a null isObjectBase sends int.MinValue as the object ID alongside the
            // holder and function IDs.
            int isObjectID = isObjectBase == null ? int.MinValue : isObjectBase.IDISObject;

            Result = module.ReadByBindEntities(
                holder.IDRightsHolder, function.IDFunctionClass, isObjectID,
                ref Data, procedure.SqlName
            );

            if(Result == Quaretix.InShop.MicroCore.RESULT_STATE.FINISHED) {
                Data.Data.Tables = procedure.MappedTables;
                // Unlike Nest.LoadByIdentity, the loaded data is copied into the attributes here.
                AssignDataFromMicroCore(Data);
            } else {
                throw _BusinessCore.GetExceptionByResult(Result);
            };
        } // LoadByAsociateEntities


    #region 	abstract Base Class override methods

        protected override void CreateAttributes() {
            // Creates attributes only when missing, so a loaded set is kept.
            if(_Attributes == null) _Attributes = new Quaretix.InShop.MicroCore.Users.Rights.RightsAttributes();
        } // CreateAttributes

        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes {
            get {
                return _Attributes;
            } // get
        } // Attributes

        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module() {
            return _BusinessCore.MicroCore.Users.Rights.RightsToISObject;
        } // Get_Module

        #endregion


    } // class Rights

    #endregion



}
