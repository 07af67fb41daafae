using System;

namespace Quaretix.inShop.DatabaseLayer.DBEngine
{
    /// <summary>
    /// rozhrani jednotlivych formatu hodnot, jenz se ukladaji do databaze
    /// </summary>
    public interface ISqlSettingSerializer
    {
        /// <summary>
        /// This converts a setting value of the given type to its stored database form.
        /// </summary>
        string Serialize(object sourceValue, Type sourceValueType, string propertyName);
        object Deserialize(object sourceValue, Type targetValueType, string propertyName);
    }
}
