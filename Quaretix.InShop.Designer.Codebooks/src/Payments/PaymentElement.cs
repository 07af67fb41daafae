/*
 * Holds one merchant parameter of a built-in payment. All values are set in the constructor and
 * only read back afterwards. PaymentsCodebookEdit uses ValueName as the attribute key and
 * ValueType to choose the grid row kind and to parse and format the stored text. It uses
 * DefaultValue when the stored text is empty or cannot be read.
 */
using System;

namespace Quaretix.InShop.Designer.Codebooks.Payments
{
    /// <summary>
    /// Jeden parametr obchodnika vestavene platby: jmeno atributu (ValueName), popisek v mrizce,
    /// vychozi hodnota, typ hodnoty a zda ma radek tlacitko (IPaymentInterface.OnButtonClick).
    /// </summary>
    public class PaymentElement
    {
        private string valueName;
        private string friendlyName;
        private object defaultValue;
        private Type valueType;
        private bool withButton;

        /// <summary>
        /// No argument is checked. defaultValue reaches the grid without conversion, so a default
        /// of the wrong type shows as the row's empty value; for example, an int default of 5 on a
        /// double row shows as int.MinValue.
        /// </summary>
        public PaymentElement(string valueName, string friendlyName, object defaultValue, Type valueType, bool withButton)
        {
            this.valueName = valueName;
            this.friendlyName = friendlyName;
            this.defaultValue = defaultValue;
            this.valueType = valueType;
            this.withButton = withButton;
        }

        public string ValueName
        {
            get { return valueName; }
        }

        public string FriendlyName
        {
            get { return friendlyName; }
        }

        public object DefaultValue
        {
            get { return defaultValue; }
        }

        public Type ValueType
        {
            get { return valueType; }
        }

        public bool WithButton
        {
            get { return withButton; }
        }
    }
}
