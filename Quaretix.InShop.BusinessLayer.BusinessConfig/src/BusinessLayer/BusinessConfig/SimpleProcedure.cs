/*
 * Describes a stored procedure by a Type, used to look it up, and an SqlName, both empty by
 * default, together with the list of tables the procedure affects. The list is created with the
 * object and its property has no setter, so tables are added through AddNewMappedTable or through
 * the list itself.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class SimpleProcedure
    {
        private String _Type = String.Empty;
        private String _SqlName = String.Empty;
        private MappedTableList _MappedTables = new MappedTableList();

        public SimpleProcedure()
        {
        }

        public SimpleProcedure(XmlNode Node)
        {
            BusinessLayerConfig.LoadFromNode(this, Node);
        }

        public String Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public String SqlName
        {
            get { return _SqlName; }
            set { _SqlName = value; }
        }

        #region MappedTables

        /// <summary>
        /// Nastavení jaké tabulky ovlivní SP a jak
        /// </summary>
        /// <remarks>Toto nastavení zajišťuje pokud možnost optimalizovat SP přetevřením pouze těch tabulek, které jsou ovlivněny</remarks>
        public MappedTableList MappedTables
        {
            get { return _MappedTables; }
        }

        /// <summary>
        /// Appends a new, empty MappedTable and returns it, so the caller fills it in place after
        /// it is already in the list.
        /// </summary>
        public MappedTable AddNewMappedTable()
        {
            MappedTable Res = new MappedTable();
            _MappedTables.Add(Res);
            return Res;
        }

        #endregion
    }
}
