/*
 * Field container for a loyalty points account row. Both keys start at int.MinValue, which the
 * account class treats as unset, the point totals start at zero and the remark starts empty.
 */
using System;


using Quaretix.InShop.MicroCore;

using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.BusinessLayer.Loyalty;

using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    public class LoyalityPointsAccountAttributes : BaseAttributes
    {
        #region Necessaries // nezbytne
        /// <summary>
        /// Lets the base layer read and assign the key through IDPointsAccount.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDPointsAccount;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDPointsAccount = Value;
        }
        #endregion //Necessaries

        #region Public Vars // verejne promenne

        public int IDPointsAccount = int.MinValue;
        public int IDAccount = Int32.MinValue;
        public double PointsValue = 0.0;
        public double PointsToCommit = 0.0;
        public string Remark = String.Empty;

        #endregion //Public Vars

    }

}
