using System;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class IS3NewProductInComponentGroups : CsvTransformObject
    {
        public IS3NewProductInComponentGroups(Conversions_Base conversion) : base(conversion) { }

        public const string IDPattern = "IS3NewProductInComponentGroups-{0}";

        /// <summary>
        /// Gives an ID only to rows without a catalogue number. Rows that have one are ignored,
        /// because IS3ComponentInComponentGroups points those to the existing product.
        /// </summary>
        public override object GetStoreIDES(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            if (String.IsNullOrEmpty(this.Conversion.ActualRow["CatalogueNumber"]))//pouze pokud nebylo uvedeno katalogové číslo
            {//v IS3 lze vybrat do komponenty jen ty prvky, které, které mají číslo katalogové, a i když se pak číslo deaktivuje, tak to v jejich produktu zůstane

                ignored = false;
                return String.Format(IDPattern, value as String);
            }

            ignored = true;
            return null;
        }

        public object GetCatalogueNumber(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            return String.Format("{0} (nový výrobek v komponentě)", value);
        }

        public object GetCataloguePrice(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            // The cast throws InvalidCastException when this conversion is not a
            // CSVImportConversions instance.
            return ((CSVImportConversions)this.Conversion).getCataloguePrice(sourceField, targetField, value, targetType, out ignored);
        }
    }
}
