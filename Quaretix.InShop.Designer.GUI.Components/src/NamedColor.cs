using System;
using System.Collections.Generic;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// A colour with a user-given name (the custom colours of the layout editor). Changing Value
    /// raises OnChange, so colours derived from this one can follow it.
    /// </summary>
    public class NamedColor
    {
        private string customName;
        private Color value;

        public event EventHandler OnChange;

        public NamedColor(string name, Color value)
        {
            this.customName = name;
            this.value = value;
        }

        /// <summary>
        /// Copy of the name and colour; handlers of OnChange are not copied.
        /// </summary>
        public NamedColor(NamedColor source)
            : this(source.customName, source.value)
        {
        }

        public virtual string CustomName
        {
            get { return customName; }
        }

        public Color Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                if (OnChange != null)
                    OnChange(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return CustomName;
        }
    }

    /// <summary>
    /// The custom colours of a layout.
    /// </summary>
    public class NamedColorList : List<NamedColor>
    {
    }
}
