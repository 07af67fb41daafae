using System;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Okno s průběhem datové výměny: nese ExchangeClientControl, připravený pro výměnu (InitCore),
    /// přes který ji modul nastaví a spustí (RunActionAsync); finishState si modul zapisuje při dokončení.
    /// </summary>
    public class ExchangeForm : Form
    {
        private ExchangeClientControl exchangeClientControl;
        private DesignerInfrastructure _Infrastructure;

        public EnumFinishState finishState = EnumFinishState.UNDEFINED;

        /// <summary>
        /// Okno nad infrastrukturou Designeru (ta, kterou Designer pri startu preda MSRestrictions).
        /// </summary>
        public ExchangeForm()
            : this(MSRestrictions.Instance.Infrastructure)
        {
        }

        /// <summary>
        /// Okno s vymenou pripravenou (InitCore) pro prihlaseneho uzivatele a aktivni sklad
        /// infrastruktury; volajici ji po dokonceni uvolni DeInitCore.
        /// </summary>
        public ExchangeForm(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            _Infrastructure = infrastructure;
            if (infrastructure != null)
                exchangeClientControl.InitCore(Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "Config\\config.xml"),
                    infrastructure.BusinessCore.UserSession.IDSession, infrastructure.WarehouseIndex.ToString());
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            set { _Infrastructure = value; }
        }

        public ExchangeClientControl ExchangeClientControl
        {
            get { return exchangeClientControl; }
        }

        /// <summary>
        /// Celkový průběh výměny v procentech.
        /// </summary>
        public int ProgressState
        {
            get { return exchangeClientControl.ProgressState; }
        }

        private void InitializeComponent()
        {
            this.exchangeClientControl = new ExchangeClientControl();
            this.SuspendLayout();
            this.exchangeClientControl.Dock = DockStyle.Fill;
            this.exchangeClientControl.Name = "exchangeClientControl";
            this.ClientSize = this.exchangeClientControl.Size;
            this.Controls.Add(this.exchangeClientControl);
            this.Name = "ExchangeForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Datová výměna";
            this.ResumeLayout(false);
        }
    }
}
