/*
 * Describes how object properties map to storage as a tree. BaseIdentity carries a property name,
 * a column name and an IsAttribute flag. IdentityValue adds a value, and IdentityNode holds child
 * identities so that one property can group further values or nodes. Column is set only by the
 * IdentityValue constructors, so a plain node keeps it null.
 */
using System.Collections.Generic;

using Quaretix.InShop.MicroCore;


namespace Quaretix.InShop.BusinessLayer
{
    public class BaseIdentity
    {
        public string Property;
        public string Column;
        public bool IsAttribute = false;

        public BaseIdentity(string inProperty, bool inIsAttribute)
        {
            this.Property = inProperty;
            IsAttribute = inIsAttribute;
        }

    }

    public class IdentityValue : BaseIdentity
    {
        public object Value = null;

        internal IdentityValue(string inProperty, string inColumn, bool inIsAttribute)
            : base(inProperty, inIsAttribute)
        {
            this.Column = inColumn;
        }
        internal IdentityValue(string inProperty, object inValue, string inColumn, bool inIsAttribute)
            : base(inProperty, inIsAttribute)
        {
            this.Column = inColumn;

            this.Value = inValue;
        }
    }

    public class ISIdentityValue : IdentityValue
    {
        internal ISIdentityValue(string inProperty, string inColumn, bool inIsAttribute)
            : base(inProperty, inColumn, inIsAttribute)
        {
        }
        /// <summary>
        /// Takes the column before the value, unlike IdentityValue, and swaps them back when
        /// calling the base constructor.
        /// </summary>
        internal ISIdentityValue(string inProperty, string inColumn, object inValue, bool inIsAttribute)
            : base(inProperty, inValue, inColumn, inIsAttribute)
        {

        }

    }

    public class IdentityNode : BaseIdentity
    {
        /// <summary>
        /// The list holds BaseIdentity, so its children may be plain values or further nested
        /// nodes.
        /// </summary>
        public List<BaseIdentity> Values = new List<BaseIdentity>();
        internal IdentityNode(string inProperty, bool inIsAttribute)
            : base(inProperty, inIsAttribute)
        {

        }
    }


}
