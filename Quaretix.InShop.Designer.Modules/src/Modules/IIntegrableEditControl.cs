using System;

namespace Quaretix.InShop.Designer.Modules
{
    public interface IIntegrableEditControl: IMasterEditControl
    {
        /// <summary>
        /// Objekt, ktery vlastni EditControl
        /// </summary>
        IMasterEditControl Owner { get; set;}

        /// <summary>
        /// Pri zmene hodnot na formulari dojde k vyvolani teto udalosti
        /// </summary>
        event EventHandler OnDataChanged;

    }
}
