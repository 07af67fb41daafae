using System.Reflection;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Rozhraní poskytovatele seznamu vlastností
    /// </summary>
    public interface IPropertyListProvider
    {
        /// <summary>
        /// Vrací seznam vlastností
        /// </summary>
        /// <returns>Pole vlastností</returns>
        PropertyInfo[] getProperties();
    }
}
