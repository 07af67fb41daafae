using System.Collections.Generic;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Container pro parsr pro skin
    /// </summary>
    /// <remarks>Veme v uvahu ze se parser cachuje</remarks>
    public class CSSParsersForSkin : Dictionary<string, EnhCSSParser>
    {
        /// <summary>
        /// Skin
        /// </summary>
        private Skin skin;

        /// <summary>
        /// Skin
        /// </summary>
        public Skin Skin { get { return skin; } }

        /// <summary>
        /// Initializuje pro skin
        /// </summary>
        /// <param name="skin"></param>
        public CSSParsersForSkin(Skin skin)
        {
            this.skin = skin;
        }
    }
}
