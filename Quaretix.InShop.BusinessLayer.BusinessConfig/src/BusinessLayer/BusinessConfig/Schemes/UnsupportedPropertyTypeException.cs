using System;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes
{
    /// <summary>
    /// A SchemaSetuperItem property marked for the schema is of a type the loader cannot fill
    /// (only bool, string and List&lt;string&gt; are read); details are in Data.
    /// </summary>
    public class UnsupportedPropertyTypeException : Exception
    {
        public UnsupportedPropertyTypeException()
            : base("Unsupported property type of SchemaSetuperItem.")
        {
        }
    }
}
