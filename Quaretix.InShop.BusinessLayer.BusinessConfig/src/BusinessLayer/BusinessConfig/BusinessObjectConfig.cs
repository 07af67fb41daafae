/*
 * Describes how one business object maps to an SQL table, through its mapped columns and its
 * stored procedures, and offers lookups over both. Some column lookups scan MappedColumns linearly
 * and ignore case. Others go through a lowercase property-name index, which only the XML
 * constructor builds. The identity and tree-parent columns are found on first request and cached.
 * Procedures are matched by Type, ignoring case.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class BusinessObjectConfig : ObjectBaseConfig
    {
        private List<MappedColumn> _MappedColumns = new List<MappedColumn>();

        private MappedColumn _treeParentColumn;
        
        /// <summary>
        /// Maps each column's LProperty to its position in _MappedColumns. It is filled only in the
        /// XML constructor, so it reflects the list as loaded, and later changes to MappedColumns
        /// are not reflected in it.
        /// </summary>
        private System.Collections.Hashtable _properties = new Hashtable();

        #region constructors

        public BusinessObjectConfig(BusinessLayerConfig Config)
        {
            _Config = Config;
        }

        internal BusinessObjectConfig(BusinessLayerConfig Config, XmlNode node)
            : this(Config)
        {
            BusinessLayerConfig.LoadFromNode(this, node);
            // The index is built after loading so that positions match list order. If two columns
            // share a lowercase property, the later one wins: "Price" and "price" both become key
            // "price" holding the second index. Columns with no Property loaded all share the key
            // "", because Property defaults to empty.
            for (int i = 0; i < _MappedColumns.Count; i++)
                _properties[_MappedColumns[i].LProperty] = i;
        }

        #endregion

        #region Atributes

        String _SqlTable = String.Empty;

        List<SimpleProcedure> _Procedures = new List<SimpleProcedure>();

        #endregion
        #region Properties

        public List<MappedColumn> MappedColumns
        {
            get { return _MappedColumns; }
            set { _MappedColumns = value; }
        }

        public String SqlTable
        {
            get { return _SqlTable; }
            set { _SqlTable = value; }
        }

        public List<SimpleProcedure> Procedures
        {
            get { return _Procedures; }
            set { _Procedures = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Přídá nový blok SimpleProcedure do pole procedur
        /// </summary>
        /// <returns></returns>
        public SimpleProcedure AddNewSimpleProcedure()
        {
            SimpleProcedure Result = new SimpleProcedure();
            Procedures.Add(Result);
            return Result;
        }

        /// <summary>
        /// Najde proceduru podle jejího typu
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public SimpleProcedure FindProcedureByType(String Type)
        {
            foreach (SimpleProcedure Procedure in Procedures)
            {
                // Passing true makes the comparison ignore case, so "insert" matches "Insert". The
                // first matching procedure is returned, or null if none matches.
                if (String.Compare(Procedure.Type, Type, true) == 0)
                    return Procedure;
            }
            return null;
        }

        /// <summary>
        /// Vrací název identity columny.
        /// </summary>
        /// <returns></returns>
        public String GetIdentityName()
        {
            MappedColumn res = GetIdentity();
            if (res != null) return res.Name;
            else return String.Empty;
        }

        public String GetIdentityNameLower()
        {
            MappedColumn res = GetIdentity();
            if (res != null) return res.LName;
            else return String.Empty;
        }

        /// <summary>
        /// Returns IsPrimaryKey of the first column whose AssocPropertyByForeignKey equals name,
        /// ignoring case, and false when no column matches.
        /// </summary>
        public Boolean AsspocPropertyIsPrimaryKey(String name)
        {
            for (int i = 0; i < MappedColumns.Count; i++)
            {
                if (MappedColumns[i].AssocPropertyByForeignKey.ToLower() == name.ToLower())
                    return MappedColumns[i].IsPrimaryKey;
            }
            return false;
        }

        private MappedColumn _identityColumn = null;

        /// <summary>
        /// Caches the first identity column found. A null result is not cached, so the scan repeats
        /// on each call until one is found. Once cached, the column is kept even if MappedColumns
        /// is later replaced.
        /// </summary>
        public MappedColumn GetIdentity()
        {
            if (_identityColumn != null) return _identityColumn;
            foreach (MappedColumn Column in _MappedColumns)
                if (Column.IsIdentity)
                {
                    _identityColumn = Column;
                    return Column;
                }
            return null;
        }

        /// <summary>
        /// Collects every primary-key column in list order. When none is marked, it returns an
        /// empty array, not null.
        /// </summary>
        public MappedColumn[] GetPrimaryKeys()
        {
            ArrayList Result = new ArrayList();
            foreach (MappedColumn Column in MappedColumns)
                if (Column.IsPrimaryKey)
                    Result.Add(Column);
            return (MappedColumn[])Result.ToArray(typeof(MappedColumn));
        }

        /// <summary>
        /// Uses the same find-once-and-cache scheme as GetIdentity, but for the first column
        /// flagged IsTreeParent.
        /// </summary>
        public MappedColumn GetTreeParent()
        {
            if (_treeParentColumn != null)
                return _treeParentColumn;

            foreach (MappedColumn Column in _MappedColumns)
                if (Column.IsTreeParent)
                {
                    _treeParentColumn = Column;
                    return Column;
                }
            return null;
        }

        public MappedColumn FindColumnByAssocProperty(String Property)
        {
            foreach (MappedColumn Column in _MappedColumns)
                if (String.Compare(Column.AssocPropertyByForeignKey, Property, true) == 0)
                    return Column;
            return null;
        }

        public MappedColumn FindColumnBySqlName(String SqlName)
        {
            foreach (MappedColumn Column in _MappedColumns)
                if (String.Compare(Column.Name, SqlName, true) == 0)
                    return Column;

            return null;
        }

        /// <summary>
        /// Lowercases the name before the index lookup, so the lookup ignores case. A null Property
        /// throws on ToLower.
        /// </summary>
        public MappedColumn FindColumn(String Property)
        {
            string lp = Property.ToLower();

            return FindLowercaseColumn(lp);
        }

        /// <summary>
        /// Expects an already lowercase key, because the index keys come from LProperty. An
        /// argument such as "Price" finds nothing, while "price" succeeds. Returns null when the
        /// key is absent.
        /// </summary>
        public MappedColumn FindLowercaseColumn(String LowercaseProperty)
        {
            String lp = LowercaseProperty;

            object res = _properties[lp];
            if (res == null) return null;

            return (MappedColumns[(int)res]);
        }

        public MappedColumn FindMappedColumnByAssocProperty(string targetProperty)
        {
            foreach (MappedColumn Column in MappedColumns)
                if (Column.AssocPropertyByForeignKey.ToLower() == targetProperty.ToLower())
                    return Column;
            return null;
        }

        #endregion
    }
}
