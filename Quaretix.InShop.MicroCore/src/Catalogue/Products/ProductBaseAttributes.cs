/*
 * Serializable attribute records for a catalogue product: the language-independent base data and
 * the per-language texts. Both derive from BaseAttributes and expose their key through
 * GetPrimaryKey and SetPrimaryKey. The language record refers to the base record through
 * IDProductBase and names its language with IDLanguage.
 */
using System;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    #region Atributy souvisejici s obecnymi produktovymi daty

    [Serializable]
    public class ProductBaseAttributes : BaseAttributes
    {
        public int IDProductBase = Int32.MinValue;
        public string CatalogueNumber = string.Empty;
        public short Type = (short)0;
        public short Kind = (short)0;
        /// <summary>
        /// Guarantee and DeliveryTime start at 24.0 and 7.0, so a new product carries these values
        /// until they are overwritten.
        /// </summary>
        public double Guarantee = 24.0;
        public double DeliveryTime = 7.0;
        /// <summary>
        /// PiecesInPackage and Number1 to Number5 are doubles that start at Int32.MinValue, i.e.
        /// -2147483648.0. The Date fields start at DBEngine.DATETIME_NULL_VALUE.
        /// </summary>
        public double PiecesInPackage = Int32.MinValue;
        public bool AlwaysSeparatePack = false;
        public bool AllInOnePack = false;
        public double Number1 = Int32.MinValue;
        public double Number2 = Int32.MinValue;
        public double Number3 = Int32.MinValue;
        public double Number4 = Int32.MinValue;
        public double Number5 = Int32.MinValue;
        public DateTime Date1 = DBEngine.DATETIME_NULL_VALUE;
        public DateTime Date2 = DBEngine.DATETIME_NULL_VALUE;
        public DateTime Date3 = DBEngine.DATETIME_NULL_VALUE;

        public override int GetPrimaryKey()
        {
            return IDProductBase;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDProductBase = Value;
        }
    }

    [Serializable]
    public class ProductBaseLangAttrsAttributes : BaseAttributes
    {
        /// <summary>
        /// This record is keyed by IDRow, not by IDProductBase, so several rows can share one
        /// IDProductBase, for example with different IDLanguage values.
        /// </summary>
        public int IDRow = Int32.MinValue;
        public string Name = string.Empty;
        public string Keywords = string.Empty;
        public string Description = string.Empty;
        public string EnhancedDescription = string.Empty;
        public int IDLanguage = Int32.MinValue;
        public int IDProductBase = Int32.MinValue;
        public string FriendlyName = string.Empty;
        public string AutoFriendlyName = string.Empty;
        public string Title = string.Empty;
        public string PageDescription = string.Empty;
        public string Text1 = string.Empty;
        public string Text2 = string.Empty;
        public string Text3 = string.Empty;
        public string Text4 = string.Empty;
        public string Text5 = string.Empty;
        public string Text6 = string.Empty;
        public string Text7 = string.Empty;
        public string Text8 = string.Empty;
        public string Text9 = string.Empty;
        public string Text10 = string.Empty;
        public bool Disabled = false;
        public string EnhancedName = string.Empty;

        public override int GetPrimaryKey()
        {
            return IDRow;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }
    }

    #endregion
}
