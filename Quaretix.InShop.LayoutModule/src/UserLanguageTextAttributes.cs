using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// One translation row; RowID is the primary key, and IDProfile, IDLanguage and IDUserText hold
    /// Int32.MinValue until set.
    /// </summary>
    public class UserLanguageTextAttributes : BaseAttributes
    {
        #region Conversion Methods
        public override Int32 GetPrimaryKey()
        {
            return RowID;
        }
        

        public override void SetPrimaryKey(Int32 Value)
        {
            RowID = Value;
        }
        #endregion 
        public Int32 RowID = Int32.MinValue;

        /// <summary>
        /// Pomocí this.UseUserText se rozhoduje, zda se bude vracet uživatelsky definovaný text nebo defaultní;
        /// Text se nastavuje pomocí UserText.TextValue
        /// </summary>
        public String DefaultText = String.Empty;

        public String Text = String.Empty;

        /// <summary>
        /// When false, readers return DefaultText; when true, they return Text, even if Text is
        /// empty.
        /// </summary>
        public Boolean UseUserText = false;

        public Int32 IDProfile = Int32.MinValue;

        public Int32 IDLanguage = Int32.MinValue;

        public Int32 IDUserText = Int32.MinValue;

    }

}
