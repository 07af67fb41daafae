using System;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Oznacuje odvozeny codebook, ktery sdili ulozene rozvrzeni gridu se svym zakladnim typem
    /// (BaseCodebook.GetDataGridName pouzije jmeno tohoto typu).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class BaseClassTypeAttribute : Attribute
    {
        private Type baseClassType;

        public BaseClassTypeAttribute(Type baseClassType)
        {
            this.baseClassType = baseClassType;
        }

        public Type BaseClassType
        {
            get { return baseClassType; }
        }
    }
}
