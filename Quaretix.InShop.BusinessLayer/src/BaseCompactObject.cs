using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.Compact
{
    /// <summary>
    /// One exported value of a compact object: the property name, its value (a nested compact
    /// object for business-object properties) and the name of its type.
    /// </summary>
    [Serializable]
    public class ObjectAttribute
    {
        public string Name;
        public object Value;
        public string Type;
    }

    /// <summary>
    /// Light copy of a business object without its core: the business object name, its primary
    /// key and the attributes picked by an export template.
    /// </summary>
    [Serializable]
    public class BaseCompactObject
    {
        public string Type;
        public int ID = int.MinValue;

        private List<ObjectAttribute> _Attributes = new List<ObjectAttribute>();

        public List<ObjectAttribute> Attributes
        {
            get { return _Attributes; }
        }
    }

    /// <summary>
    /// Compact copy of an ISObject-based object; Version carries the ISObject version the copy
    /// was taken from, so an update from it can be refused when the stored object is newer.
    /// </summary>
    [Serializable]
    public class ISObjectBaseCompactObject : BaseCompactObject
    {
        public string UniqueID;
        public int Version = int.MinValue;
    }

    /// <summary>
    /// Creates the compact objects handed out by the business objects.
    /// </summary>
    public static class CompactLayer
    {
        public static BaseCompactObject CreateBaseCompactObject()
        {
            return new BaseCompactObject();
        }

        public static ISObjectBaseCompactObject CreateISobjectBaseCompactObject()
        {
            return new ISObjectBaseCompactObject();
        }
    }
}
