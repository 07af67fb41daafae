using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Users.Logging;
using System.Drawing.Imaging;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Attributy pro Manufacturer
    /// </summary>
    public class ManufacturerAttributes : ISObjectBaseAttributes
    {
        /// <summary>
        /// IDManufacturer
        /// </summary>
        public int IDManufacturer;

        /// <summary>
        /// IDManufacturer is the primary key.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDManufacturer;
        }

        /// <summary>
        /// Sets IDManufacturer, which is the primary key.
        /// </summary>
        public override void SetPrimaryKey(int Value)
        {
            IDManufacturer = Value;
        }


        /// <summary>
        /// Jméno výrobce
        /// </summary>
        public string Name = String.Empty;
        /// <summary>
        /// pro obrázek
        /// </summary>
        public string Logo = String.Empty;
        /// <summary>
        /// ID obrázku v tabulce obrázků
        /// </summary>
        public string IDLogo = String.Empty;
        /// <summary>
        /// Odkaz na stránku výrobce
        /// </summary>
        public string Link = String.Empty;

    }
}
