using System;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Okno s průběhem datové výměny: nese ExchangeClientControl, přes který modul výměnu nastaví
    /// a spustí (InitCore, RunActionAsync); finishState si modul zapisuje při dokončení.
    /// </summary>
    public class ExchangeForm : Form
    {
        private ExchangeClientControl exchangeClientControl;
        private DesignerInfrastructure _Infrastructure;

        public EnumFinishState finishState = EnumFinishState.UNDEFINED;

        public ExchangeForm()
        {
            InitializeComponent();
        }

        public ExchangeForm(DesignerInfrastructure infrastructure)
            : this()
        {
            _Infrastructure = infrastructure;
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
