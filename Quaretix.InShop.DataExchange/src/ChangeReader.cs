/*
 * Reads business objects of one IS object type that changed since a given time. Each constructor
 * switches the BusinessCore to CHANGES export mode, takes a collection from it, and sets the
 * collection's dynamic SQL start time to the given date. It then adds one filter value per default
 * property under the filter root. Callers then read the results through the IObjectReader Count
 * and GetObject members, and can release each item by index.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Reads the business objects of one type changed since the given time, limited by the default
    /// property filters.
    /// </summary>
    public class ChangeReader : DataExchange.IObjectReader
    {
        public class ChangeRecord
        {
            public int intIDRow;
            public int IDObject;
            public int IDISObject;
            public int ISObjectType;
            public string Props;
            public string States; 
            public int SaveState;
            public string ExternalID;
            public string ConfigName;
        }

        public List<ChangeRecord> _Records;
        /// <summary>
        /// Holds DBEngine.DATETIME_NULL_VALUE only until a constructor overwrites it with the From
        /// argument.
        /// </summary>
        DateTime _ChangeFrom = DBEngine.DATETIME_NULL_VALUE;
        BusinessCore _BusinessCore;
        BasicCollection _Objects;
        int _ISObjectType;

        /// <summary>
        /// Forwards to the same collection that GetObject indexes, so an index passed here means
        /// the same item there.
        /// </summary>
        public void ClearItemFromMemory(int index)
        {
            _Objects.ClearItemFromMemory(index);
        }

        public BasicCollection Collection
        {
            get { return _Objects; }
        }

        private List<DefaultProps> _DefaultProps = null;

        public List<DefaultProps> DefaultProps
        {
            get { return _DefaultProps; }
            set { _DefaultProps = value; }
        }


        /// <summary>
        /// ExportFrom and every filter are set on the collection's DynamicSql before any read. A
        /// null defProps adds no filters, and an empty list adds none either.
        /// </summary>
        public ChangeReader(BusinessCore inBusinessCore, DateTime From, int inISObjectType, List<DefaultProps> defProps)
        {
            _BusinessCore = inBusinessCore;
            // Sets the shared BusinessCore into selected-export mode, which affects anything else
            // that uses it.
            _BusinessCore.ExportMode = EnumExportMode.CHANGES;
            _ChangeFrom = From;
            _ISObjectType = inISObjectType;
            _Objects = _BusinessCore.GetCollectionByISObjectType(_ISObjectType);
            _Objects.DynamicSql.ExportFrom = From;

            this.DefaultProps = defProps;
            if (this.DefaultProps != null)
            {
                // Each default property adds one filter value under the filter root, with its own
                // operator and value.
                for (int i = 0; i < this.DefaultProps.Count; i++)
                {
                    // The cast to FilterBindOperator throws InvalidCastException if the
                    // collection's filter root is some other type. The constraint is looked up by
                    // name in the business configuration before the operator and value are set on
                    // the new filter value.
                    WhereFilterValue wfv = ((FilterBindOperator)_Objects.DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint(this.DefaultProps[i].Constraint));
                    wfv.CompareOperator = this.DefaultProps[i].Operator;
                    wfv.Value = this.DefaultProps[i].ConstraintValue;
                }
            }
        }

        /// <summary>
        /// Any change to the filter loop must be made in both constructors, since each builds its
        /// filters separately.
        /// </summary>
        public ChangeReader(BusinessLayer.DataExchangeConfig.ExchConfig ExchCfg, BusinessCore inBusinessCore, DateTime From, int inISObjectType, List<DefaultProps> defProps)
        {
            _BusinessCore = inBusinessCore;
            _BusinessCore.ExportMode = EnumExportMode.CHANGES;
            _ChangeFrom = From;
            _ISObjectType = inISObjectType;
            // Same as the first constructor, except the collection is bound through the exchange
            // configuration.
            _Objects = _BusinessCore.GetBindCollectionWithAllISObjects(ExchCfg, inISObjectType);
            _Objects.DynamicSql.ExportFrom = From;

            this.DefaultProps = defProps;
            if (this.DefaultProps != null)
            {
                for (int i = 0; i < this.DefaultProps.Count; i++)
                {
                    WhereFilterValue wfv = ((FilterBindOperator)_Objects.DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint(this.DefaultProps[i].Constraint));
                    wfv.CompareOperator = this.DefaultProps[i].Operator;
                    wfv.Value = this.DefaultProps[i].ConstraintValue;
                }
            }
        }

        public void ChangeExchangeConfig(Exporter.ExportConfigEventArgs args)
        {
        }

        /// <summary>
        /// Raises dates below the SQL Server minimum to that minimum, so they can be stored in a
        /// SQL datetime.
        /// </summary>
        public DateTime GetSqlDatetime(DateTime dt)
        {
            // For example, DateTime.MinValue comes back as the SqlDateTime minimum. A date equal
            // to or above that minimum is returned unchanged.
            if (dt < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            }
            else
            {
                return dt;
            }
        }
        #region IObjectsReader Members

        /// <summary>
        /// Count is an explicit interface member, so it can be reached only through an
        /// IObjectReader reference.
        /// </summary>
        int IObjectReader.Count
        {
            get { return _Objects.Count; }
        }

        public BaseBusinessObject GetObject(int index)
        {
            // The as cast returns null instead of throwing when the item at that index is not a
            // BaseBusinessObject.
            return _Objects[index] as BaseBusinessObject;
        }

        #endregion
    }
}
