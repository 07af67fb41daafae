/*
 * Builds order numbers from an ordered list of elements that are loaded from, and saved back to,
 * the DOCUMENTNUMBERMASK value of the GENERAL settings section. The constructor parses the mask
 * once. Callers can then edit the Elements list and call WriteElements to persist it.
 * GetOrderNumber pushes the caller's order and customer numbers into the matching elements and
 * joins every element's formatted text in list order. GetOrderNumberType and
 * GetNumericArrayResetDate both take their answer from the first order-number element in the list.
 */
namespace Quaretix.InShop.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.Text;

    public class OrderNumberConstructor : IOrderNumberConstructor
    {
        /// <summary>
        /// The list order is the order of the pieces both in each formatted number and in the saved
        /// mask.
        /// </summary>
        private System.Collections.Generic.List<IOrderNumberElement> elements;
        private Quaretix.InShop.Misc.General.ISettingSection orderSettings = null;

        #region Constructors

        public OrderNumberConstructor(Quaretix.InShop.Misc.General.ISettingSection OrderSettings)
        {
            orderSettings = OrderSettings;

            // orderSettings must already be assigned here, because ReadElements reads the mask
            // through it.
            ReadElements();
        }
        #endregion

        /// <summary>
        /// Reads elements from ini and fills the elements list
        /// </summary>
        private void ReadElements()
        {
            object storedMask = orderSettings.FindValue("GENERAL", "DOCUMENTNUMBERMASK");

            if (elements == null)
                elements = new List<IOrderNumberElement>();

            if (storedMask != null)
            {
                // Entries are separated by tabs and have the form "type:config", for example
                // "1:OBJ\t2:yyyyMMdd\t4:d5|0|0|31|12". Empty entries from doubled tabs are
                // dropped.
                string[] entries = storedMask.ToString().Split(new char[] {'\t'}, StringSplitOptions.RemoveEmptyEntries);

                foreach (string entry in entries)
                {
                    // Only the first colon splits the entry, so the config part after it may
                    // contain further colons.
                    int pos = entry.IndexOf(':');

                    if (pos == -1)
                        continue;

                    // A non-numeric prefix makes int.Parse throw a FormatException, which leaves
                    // the constructor through this call.
                    OrderNumberElementType type = (OrderNumberElementType) int.Parse(entry.Substring(0, pos));
                    IOrderNumberElement e = null;

                    switch (type)
                    {
                        case OrderNumberElementType.UserText:
                            e = new OrderNumberUserText();
                            break;
                        case OrderNumberElementType.DateTime:
                            e = new OrderNumberDateTime();
                            break;
                        case OrderNumberElementType.CustomerNumber:
                            e = new OrderNumberCustomerNumber();
                            break;
                        case OrderNumberElementType.OrderNumber:
                            e = new OrderNumberOrderNumber();
                            break;
                        // Type numbers with no matching element kind are skipped silently and
                        // dropped from the list.
                        default:
                            break;
                    }

                    if (e != null)
                    {
                        // Each element parses its own config text. Any element reporting failure
                        // aborts loading the whole mask.
                        if (!e.ReadConfig(entry.Substring(pos + 1)))
                            throw new Exception("Could't read config for element!");

                        elements.Add(e);
                    }
                }
            }

            // With no mask, or nothing usable in it, a single global counter formatted as "d5" is
            // used, so numbers come out like "00042".
            if (elements.Count == 0)
            {
                OrderNumberOrderNumber globalOrderNumber = new OrderNumberOrderNumber();
                globalOrderNumber.OrderNumberType = OrderNumberType.GlobalOrderNumber;
                elements.Add(globalOrderNumber);
            }
        }

        #region IOrderNumberConstructor Members
        public List<IOrderNumberElement> Elements
        {
            get { return elements; }
        }

        /// <summary>
        /// Writes elements to ini
        /// </summary>
        public void WriteElements()
        {
            StringBuilder mask = new StringBuilder();

            // Each element is written as its integer type, a colon and its own config. Entries are
            // joined by tabs with none after the last, which is the shape ReadElements parses. A
            // tab inside an element's config would split it into two entries when the mask is read
            // back.
            for (int i = 0; i <= elements.Count - 1; i++)
            {
                mask.Append((int) elements[i].ElementType);
                mask.Append(':');
                mask.Append(elements[i].SaveConfig());

                if (i != (elements.Count - 1))
                    mask.Append("\t");
            }

            // Stores the new mask, then calls PrepareForUpdate and Save on the section to persist
            // it.
            orderSettings.SetNewValue("GENERAL", "DOCUMENTNUMBERMASK", mask.ToString());
            orderSettings.PrepareForUpdate();
		    orderSettings.Save();
        }

        /// <summary>
        /// Gets the OrderType set by user
        /// </summary>
        /// <returns></returns>
        public OrderNumberType GetOrderNumberType()
        {
            // The first OrderNumber element decides. Any later ones are ignored here.
            foreach (IOrderNumberElement element in elements)
            {
                if (element.ElementType == OrderNumberElementType.OrderNumber)
                {
                    return ((OrderNumberOrderNumber) element).OrderNumberType;
                }
            }
            return OrderNumberType.GlobalOrderNumber;
        }

        /// <summary>
        /// Returns formated order number
        /// </summary>
        /// <param name="orderNumber">Actual value of order number according to OrderNumberType</param>
        /// <param name="customerNumber">Actual value of customer number</param>
        /// <returns>Formated string of order number(ie. OBJ20060101799,USER20060101321)</returns>
        public string GetOrderNumber(int orderNumber, int customerNumber)
        {
            StringBuilder sb = new StringBuilder();

            // Values are written into the shared element objects before each is formatted, so
            // every OrderNumber element receives the same orderNumber. For example, "OBJ",
            // "yyyyMMdd" and "d5" with orderNumber 799 produce "OBJ", then today's date, then
            // "00799".
            foreach (IOrderNumberElement element in elements)
            {
                switch (element.ElementType)
                {
                    case OrderNumberElementType.OrderNumber:
                        ((OrderNumberOrderNumber) element).Value = orderNumber;
                        break;
                    case OrderNumberElementType.CustomerNumber:
                        ((OrderNumberCustomerNumber) element).Value = customerNumber;
                        break;
                }

                sb.Append(element.Format());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the date from which the order numbers are counted.
        /// For global and customer order numbers, and when no reset date applies, returns SqlDateTime.MinValue.
        /// </summary>
        /// <returns></returns>
        public DateTime GetNumericArrayResetDate()
        {
            // Only the first OrderNumber element is consulted for the supported period types.
            // SqlDateTime.MinValue, the earliest date SQL Server's datetime type holds, stands for
            // "count from the start".
            foreach (IOrderNumberElement element in elements)
            {
                if (element.ElementType == OrderNumberElementType.OrderNumber)
                {

                     if (((OrderNumberOrderNumber) element).OrderNumberType == OrderNumberType.GlobalOrderNumber)
                     {
                         return SqlDateTime.MinValue.Value;
                     }
                    if (((OrderNumberOrderNumber) element).OrderNumberType == OrderNumberType.CustomerOrderNumber)
                    {
                        return SqlDateTime.MinValue.Value;
                    }

                    // The returned date is the start of the current period at midnight. Daily
                    // gives today, Monthly gives the first of this month, and Yearly gives January
                    // 1 of this year.
                    switch (((OrderNumberOrderNumber) element).NumericArrayType)
                    {
                        case OrderNumberNumericArrayType.None:
                            return SqlDateTime.MinValue.Value;
                        case OrderNumberNumericArrayType.Daily:
                            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        case OrderNumberNumericArrayType.Monthly:
                            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
                        case OrderNumberNumericArrayType.Yearly:
                            return new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
                        // Uses the chosen day and month in the current year, or in the previous
                        // year if that date is still ahead of today.
                        case OrderNumberNumericArrayType.OwnDate:
                            DateTime ownDate = new DateTime(DateTime.Now.Year, ((OrderNumberOrderNumber) element).OwnDateMonth,
                                                ((OrderNumberOrderNumber) element).OwnDateDay, 0, 0, 0);
                            // For example, with day 1 and month 4, a call made in February returns
                            // the first of April of the previous year.
                            return ownDate > DateTime.Now ? ownDate.AddYears(-1) : ownDate;
                        default:
                            break;
                    }
                }
            }
            return SqlDateTime.MinValue.Value;
        }

        #endregion

    }
}
