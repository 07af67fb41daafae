/*
 * Defines two metadata attributes read through reflection. ExchangeAttribute goes on properties
 * and carries a name and an EnumExchangeType setting. ConfigAttribute goes on classes and carries
 * a name.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    #region Attributes

    /// <summary>
    /// Nastavuje názov položky pre exchange
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExchangeAttribute : Attribute
    {
        public String Name = String.Empty;
        /// <summary>
        /// Defaults to ALLENABLED, so the name-only and parameterless constructors leave exchange
        /// fully enabled.
        /// </summary>
        public EnumExchangeType ExchangeEnabled = EnumExchangeType.ALLENABLED;

        public ExchangeAttribute(String name, EnumExchangeType exchangeEnabled)
        {
            Name = name;
            ExchangeEnabled = exchangeEnabled;
        }

        public ExchangeAttribute(EnumExchangeType exchangeEnabled)
        {
            ExchangeEnabled = exchangeEnabled;
        }

        public ExchangeAttribute(String name)
        {
            Name = name;
        }

        public ExchangeAttribute()
        {
        }
    }

    /// <summary>
    /// Nastavuje názov kolekcie pre XML config
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigAttribute : Attribute
    {
        /// <summary>
        /// Stays an empty string when the parameterless constructor is used.
        /// </summary>
        public String Name = String.Empty;

        public ConfigAttribute(String name)
        {
            Name = name;
        }

        public ConfigAttribute()
        {
        }
    }

    #endregion
}
