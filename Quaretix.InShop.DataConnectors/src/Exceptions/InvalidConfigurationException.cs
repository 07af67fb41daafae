using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Carries the ValidResult that made validation fail. BaseSetuper.Save throws it with the
    /// result of Valid(), so handlers can read the reasons.
    /// </summary>
    public class InvalidConfigurationException : DataConnectorConfigurationException
    {

        /// <summary>
        /// Stays null unless the two-argument constructor or the setter provides a value.
        /// </summary>
        ValidResult _validResult;
        public InvalidConfigurationException()
        {
        }

        public InvalidConfigurationException(string message)
            : base(message)
        { }

        public InvalidConfigurationException(string message, ValidResult validResult)
            : base(message)
        {
            ValidResult=validResult;
        }

        public ValidResult ValidResult
        {
            get { return _validResult; }
            set { _validResult = value; }
        }
    }
}
