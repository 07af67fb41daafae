/*
 * Attribute record for one text value allowed on a product property refinement, keyed by IDRow; it
 * links IDProductPropertyRefinement to IDPropertyTextValue.
 */
using System;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    public class ProductPropertyTextValueRefinementAttributes: BaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return IDRow;
        }

        public override void SetPrimaryKey( int Value )
        {
            IDRow = Value;
        }

        /// <summary>
        /// Int32.MinValue converts exactly to -2147483648.0 as the starting value.
        /// </summary>
        public double   ExtraCharge                  = Int32.MinValue;
        public string   Picture                      = string.Empty;
        public int      IDProductPropertyRefinement  = int.MinValue;
        public int      IDPropertyTextValue          = int.MinValue;
        public bool     IsDefault                    = false;
        public int      IDRow                        = int.MinValue;
    }
}
