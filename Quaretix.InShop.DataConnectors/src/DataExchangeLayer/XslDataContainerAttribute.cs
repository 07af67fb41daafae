using System;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Popis třídy s metodami pro XSL transformace (název a popis skupiny metod)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class XslDataContainerAttribute : Attribute
    {
        public string title;
        public string description;
    }
}
