/*
 * Business object for an internal system object type, exposing read-only flags for execute,
 * access, read, change, change-rights, write and delete, plus a description, config name and
 * config collection. An instance is loaded by primary key, from shared object data, or by config
 * name. Loading by name runs the READBYCONFIGNAME procedure through the MicroCore ISObjectType
 * module.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Users.Subjects;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer {
    /// <summary>
    /// Internal system object type contains executionat enabling for this objects
    /// </summary>
    public class ISObjectType : BaseBusinessObject {
        private ISObjectTypeAttributes _Attributes = new ISObjectTypeAttributes();
        #region Property
        /// <summary>
        /// Unlike the other getters, the primary key is read without calling CheckAttributes.
        /// </summary>
        public int IDISObjectType {
            get {
                return _Attributes.IDISObjectType;
            }
        }
        public bool EXECUTEEnabled {
            get {
                CheckAttributes("EXECUTEEnabled");
                return _Attributes.EXECUTEEnabled;
            }
        }
        public bool ACCESSEnabled {
            get {
                CheckAttributes("ACCESSEnabled");
                return _Attributes.ACCESSEnabled;
            }
        }
        public bool READEnabled {
            get {
                CheckAttributes("READEnabled");
                return _Attributes.READEnabled;
            }
        }
        public bool CHANGEEnabled {
            get {
                CheckAttributes("CHANGEEnabled");
                return _Attributes.CHANGEEnabled;
            }
        }
        public bool CHANGERIGHTSEnabled {
            get {
                CheckAttributes("CHANGERIGHTSEnabled");
                return _Attributes.CHANGERIGHTSEnabled;
            }
        }
        public bool WRITEEnabled {
            get {
                CheckAttributes("WRITEEnabled");
                return _Attributes.WRITEEnabled;
            }
        }
        public bool DELETEEnabled {
            get {
                CheckAttributes("DELETEEnabled");
                return _Attributes.DELETEEnabled;
            }
        }
        public string Description {
            get {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
        }

        public string ConfigName {
            get {
                CheckAttributes("ConfigName");
                return _Attributes.ConfigName;
            }
        }
        public string ConfigCollection {
            get {
                CheckAttributes("ConfigCollection");
                return _Attributes.ConfigCollection;
            }
        }
        #endregion
        protected override MicroCore.BaseAttributes Attributes {
            get {
                return _Attributes;
            }
        }

        #region public methods
        public ISObjectType(BusinessCore inBusinessCore, int IDISObjectType)
            : base(inBusinessCore, IDISObjectType) {
        }
        /// <summary>
        /// Loads at construction, so an unknown name makes the constructor throw.
        /// </summary>
        public ISObjectType(BusinessCore inBusinessCore, string name) : base(inBusinessCore) {
            LoadByName(name);
        }

        public ISObjectType(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property) {
        }
        #region non-public methods
        /// <summary>
        /// Gets the procedure and passes its SQL name, along with the data object from
        /// AssignDataToMicroCore, to the module. On FINISHED the data's tables are set to the
        /// procedure's mapped tables, then the prefix and primary key are taken from the data. Any
        /// other result is turned into an exception by BusinessCore and thrown.
        /// </summary>
        protected void LoadByName(string Name) {
            SimpleProcedure procedure = GetProcedure("READBYCONFIGNAME");

            RESULT_STATE reta;
            BaseData objData = this.AssignDataToMicroCore();

            MicroCore.Bases.ISObjectTypeModule objModule = _BusinessCore.MicroCore.Bases.ISObjectType;
            reta = objModule.ReadISObjectTypeByname(Name, ref objData, procedure.SqlName);
            if (reta == RESULT_STATE.FINISHED) {
                objData.Data.Tables = procedure.MappedTables;
                _Prefix = GetDataPrefix(objData);
                SetPrimaryKey(objData.Data);
            } else {
                throw _BusinessCore.GetExceptionByResult(reta);
            }

        }
        #endregion
        #endregion
    }
}
