/*
 * Class-level attribute that carries an identifier string; the ComponentID getter returns it
 * lower-cased, while the setter stores the value as given.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents 
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CssElementIdentifier : System.Attribute
    {
        private String id;
        public CssElementIdentifier(String id)
        {
            this.id = id;
        }

        public String ComponentID
        {
            get { return id.ToLower(); }
            set { id = value; }
        }
    }
}
