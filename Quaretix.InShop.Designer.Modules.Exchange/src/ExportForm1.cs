using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Exchange
{    
    /// <summary>
    /// Prvni formular pro export.
    /// </summary>
    public partial class ExportForm1 : WizardForm
    {
        /// <summary>
        /// Konstruktor formulare provede inicializaci komponent.
        /// </summary>
        public ExportForm1()
        {
            InitializeComponent();
            UserControl = clientControl;
            UserControl.Dock=DockStyle.Fill;
        }

        
        /// <summary>
        /// Metoda se vola pri zobrazeni formulare.
        /// Pri kazdem zobrazeni formulare se inicializuji zakladni data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportForm1_Shown(object sender, EventArgs e)
        {
          //ziskam ze spolecnych dat data pro export.
          ExportData data=WizzardData as ExportData;

          // Assumes WizzardData is an ExportData; any other type gives null and a
          // NullReferenceException on the next line.
          clientControl.ExportData=data;
          //nactu konfiguraci exportu.
          clientControl.LoadConfig(data.ExportName, data.ExportFile, data.SelectedLang);
          // Runs on every Shown, so the configuration is reloaded each time the step is displayed.
          clientControl.RefreshXmlConfig(data.SelectedLang);
        }

        /// <summary>
        /// Metoda se vola pri uzavirani formulare.
        /// Pokud se formular uzavire jako DialogResult.Cancel pak se nemeni globalni data
        /// wizzardu. Jinak se nastavi globalni exportni data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportForm1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result other than Cancel, including None, writes the control's settings into the
            // shared ExportXmlSchema; Cancel leaves it unchanged.
            if (this.DialogResult != DialogResult.Cancel)
            {
                clientControl.FillXmlSchema((WizzardData as ExportData).ExportXmlSchema);
            }
        }
        
        private void ExportForm1_Activated(object sender, EventArgs e)
        {
            
        }

    }
}
