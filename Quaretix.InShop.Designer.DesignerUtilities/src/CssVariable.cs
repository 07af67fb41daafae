/*
 * Pairs a public Name with the value held by BaseCssValue.
 */
using System;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    public class CssVariable : BaseCssValue
    {
        public String Name;

        public CssVariable() { }

    }
}
