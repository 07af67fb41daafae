/*
 * Serializable attribute record for a product property refinement, keyed by
 * IDProductPropertyRefinement through the overridden primary key accessors. Numeric fields start
 * at int.MinValue, which for the double fields is -2147483648.0. Dates start at
 * DBEngine.DATETIME_NULL_VALUE, DefaultBool starts null and MustChoose starts true.
 */
using System;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    [Serializable]
    public class ProductPropertyRefinementAttributes: BaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return IDProductPropertyRefinement;
        }

        public override void SetPrimaryKey( int Value )
        {
            IDProductPropertyRefinement = Value;
        }

        public int      IDProductPropertyRefinement = int.MinValue;
        public int      IDProperty                  = int.MinValue;
        public int      IDProduct                   = int.MinValue;
        /// <summary>
        /// int.MinValue converts exactly to the double -2147483648.0, so an equality test against
        /// int.MinValue still matches an untouched double field.
        /// </summary>
        public double   IntervalStep                = int.MinValue;
        public double   IntervalStepExtraCharge     = int.MinValue;
        public double   InitialCharge                = int.MinValue;
        public DateTime DateFrom                    = DBEngine.DATETIME_NULL_VALUE;
        public DateTime DateTo                      = DBEngine.DATETIME_NULL_VALUE;
        public double   DateStep                    = int.MinValue;
        public double   NumberFrom                  = int.MinValue;
        public double   NumberTo                    = int.MinValue;
        public double   NumberStep                  = int.MinValue;
        public DateTime DefaultDate                 = Quaretix.InShop.DatabaseLayer.DBEngine.DATETIME_NULL_VALUE;
        public double   DefaultNumber               = int.MinValue;
        public int      IDDefaultPropertyTextValue  = int.MinValue;
        /// <summary>
        /// Nullable, so unlike Selectable it can hold a third, not-set state.
        /// </summary>
        public bool?    DefaultBool                 = null;
        public bool?    MustChoose                  = true;
        public bool     Selectable                  = false;
        public int      Ordering                    = int.MinValue;
    }
}
