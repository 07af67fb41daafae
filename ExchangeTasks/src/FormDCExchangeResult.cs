/*
 * Shows the result log of an exchange in a dialog. The constructor builds a LogProtocolViewer,
 * fits it into panel1 and localizes the caption and Close button. Setting ProtocolPath hands the
 * folder to that viewer at once, so the viewer has to exist first, which the constructor ensures.
 * Resizing the form keeps the Close button centred.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public partial class FormDCExchangeResult : Form
    {
        private LogProtocolViewer _control;
        private LanguageManager _languageManager;
        private string _ProtocolPath;

        public FormDCExchangeResult(LanguageManager langManager)
        {
            InitializeComponent();
            _languageManager = langManager;
            _control = new LogProtocolViewer();
            _control.LanguageManager = langManager;
            // The viewer is sized to the panel's client area before its anchors are set, so the
            // anchors keep it filling the panel as the form resizes.
            _control.Size = panel1.ClientSize;
            panel1.Controls.Add(_control);
            _control.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));

            this.Text = getText("MainCaption", "Výsledek výměny s ES");
            btnClose.Text = getText("btnClose", "Zavřít");
        }

        public String ProtocolPath
        {
            get { return _ProtocolPath; }
            set
            {
                _ProtocolPath = value;
                _control.ShowSelectedLogFolder(_ProtocolPath);
            }
        }

        /// <summary>
        /// Looks up "FormDCExchangeResult." + key in the "ScheduledTasks" section and falls back to
        /// def when there is no language manager or the lookup returns null or empty.
        /// </summary>
        private String getText(String key, String def)
        {
            if (_languageManager == null) return def;
            String text = _languageManager.GetString("ScheduledTasks", "FormDCExchangeResult." + key);
            if (String.IsNullOrEmpty(text)) text = def;
            return text;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormDCExchangeResult_SizeChanged(object sender, EventArgs e)
        {
            // Centres the button horizontally: with a client width of 568 and a button width of
            // 85, Left becomes (568 - 85) / 2 = 241.
            btnClose.Left = (ClientSize.Width - btnClose.Width) / 2;
        }
    }
}
