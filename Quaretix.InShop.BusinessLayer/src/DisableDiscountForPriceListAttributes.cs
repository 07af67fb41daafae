using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>Atributy pro data o zakazani slevoveho systemu pro dane ceniky</summary>
    [Serializable]
    public class DisableDiscountForPriceListAttributes : BaseAttributes
    {

        /// <summary>Vraci primary key atributu</summary>
        /// <returns></returns>
        public override int GetPrimaryKey()
        {
            // IDRow is the primary key and starts at int.MinValue, which marks an unsaved row.
            return IDRow;
        }

        /// <summary>Nastavi primary key atributu</summary>
        /// <param name="Value"></param>
        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }

        /// <summary>primary key daneho objektu</summary>
        public int IDRow=int.MinValue;
        /// <summary>primary key objektu discounttype, ve kterem je zakazani nastaveno</summary>
        public int IDDiscountType=0;
        /// <summary>primary key typu ceniku, na kterem se nema slevovy system uplatnovat, nebo EnumBasicPriceType.Default pokud je zakazano pro vsechny typy ceniku</summary>
        public int IDPriceListType=0;



    }
}
