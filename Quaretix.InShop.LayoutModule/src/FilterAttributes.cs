/*
 * Holds the raw values of one filter record, keyed by FiltrID through the primary-key overrides.
 * Every int field starts at Int32.MinValue and both flags start at false until they are loaded or
 * set.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;




namespace Quaretix.InShop.LayoutModule 
{
#region FilterAttrib
    public class FilterAttributes : ISObjectBaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return this.FiltrID;
        }
        public override void SetPrimaryKey(int Value)
        {
            this.FiltrID = Value;
        }

        /// <summary>
        /// GetPrimaryKey and SetPrimaryKey read and write this field, so the record's key and its
        /// FiltrID are the same value.
        /// </summary>
        public int FiltrID = Int32.MinValue;
        public bool IsFullTimeFilter = false;
        public bool IsEnabled = false;
        public int IDName = Int32.MinValue;
        public int IDDescription = Int32.MinValue;
        public int IDSelectConditionNode = Int32.MinValue;
        public int IDFilterGroup = Int32.MinValue;
    }
#endregion

}
