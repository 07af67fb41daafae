using System;


namespace Quaretix.InShop.Modules
{

	#region exceptions

    /// <summary>
    /// This exception is thrown, when you are trying to add parameter in table which isn't from basic types: String,Int16,Int32,Int64,Boolean,Single,Double,DateTime
    /// </summary>
    public class EInShopAdvancedTagWrongParamTypeException : Exception
    {
        /// <summary>
        /// Same text as EInShopModuleWrongParamTypeException, but a separate type, so catch blocks
        /// must name each one.
        /// </summary>
        public override string ToString()
        {
            return "Unsupported parameter type!\r\n\r\nOnly this types are allowed:\r\nSystem.String\r\nSystem.Int16\r\nSystem.Int32\r\nSystem.Int64\r\nSystem.Boolean\r\nSystem.Single\r\nSystem.Double\r\nSystem.DateTime\r\n\r\n" + base.StackTrace;
        }
    }
	#endregion

}
