/*
 * Pairs an ImageIdentifier with a SQLFile in one object. Both can be passed to the two-argument
 * constructor or set later through the properties. The parameterless constructor leaves both null.
 */
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Container pro obrazky v ListBoxu
    /// </summary>
    public class ImageListBoxImageHolder
    {
        private SQLFile sqlFile;

        public Quaretix.InShop.LayoutModule.ImageIdentifier ImageIdentifier
        {
            get { return imageIdentifier; }
            set { imageIdentifier = value; }
        }
        private ImageIdentifier imageIdentifier;

        /// <summary>
        /// Konstruktur
        /// </summary>
        public ImageListBoxImageHolder() { }

        /// <summary>
        /// Stores both references as given, with no checks, so either may be null.
        /// </summary>
        public ImageListBoxImageHolder(ImageIdentifier ii, Quaretix.InShop.Designer.SQLFS.SQLFile file)
        {
            this.imageIdentifier = ii;
            this.sqlFile = file;
        }

        public SQLFile SqlFile
        {
            get { return sqlFile; }
            set { sqlFile = value; }
        }
    }//class ImageListBoxImageHolder

}
