using System;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// Atribut prizna vlastnost, aby se neukladala do standalone dokumentu
    /// 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class StandaloneDisableAttribute: Attribute
    {
        #region Constructors
        /// <summary>
        /// Inicializuje novou instanci tridy <see cref="StandaloneDisableAttribute"/> class.
        /// </summary>
        public StandaloneDisableAttribute()
            :base()
        {

        }
        #endregion
    }
}
