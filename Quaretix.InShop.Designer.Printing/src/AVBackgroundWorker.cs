using System;
using System.Collections;
using System.ComponentModel;

namespace Quaretix.InShop.GUI.Components
{
    /// <summary>
    /// BackgroundWorker, ktery si nese seznam parametru pro DoWork. Parametry pridava volajici
    /// pred RunWorkerAsync, DoWork je cte (a muze pridat dalsi) podle indexu.
    /// </summary>
    public class AVBackgroundWorker : BackgroundWorker
    {
        private ArrayList parameters = new ArrayList();

        public AVBackgroundWorker()
        {
        }

        /// <summary>
        /// Parametry prace v poradi, v jakem byly pridany
        /// </summary>
        public ArrayList Parameters
        {
            get { return parameters; }
        }
    }
}
