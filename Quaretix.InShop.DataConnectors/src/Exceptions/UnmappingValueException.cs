namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Not mapping value in Relation database
    /// </summary>
    public class UnmappingValueException : DataConnectorConfigurationException
    {
        /// <summary>
        /// Derives from the configuration exception, so handlers catching
        /// DataConnectorConfigurationException also catch this one.
        /// </summary>
        public UnmappingValueException(string message)
            : base(message)
        { }
    }
}
