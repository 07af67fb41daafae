using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Stránka nastavení, jejíž hodnoty jsou klíče config.xml Designeru (sekce a klíč na řádek);
    /// společný základ stránek Komunikace se serverem (900100) a Ostatní nastavení (900150).
    /// </summary>
    public abstract class ConfigSettingsPage : UserControl
    {
        public delegate void DataChangedEventHandler(object sender);
        public delegate void SaveTextEventHandler(object sender);

        public event DataChangedEventHandler DataChangedEvent;
        public event SaveTextEventHandler SaveTextEvent;

        private readonly TableLayoutPanel table = new TableLayoutPanel();
        private bool dataChanged;
        private bool loading;

        protected ConfigSettingsPage()
        {
            table.Dock = DockStyle.Top;
            table.AutoSize = true;
            table.ColumnCount = 2;
            table.Padding = new Padding(8);
            Controls.Add(table);
        }

        /// <summary>Přidá řádek: popisek a pole pro hodnotu klíče key sekce, kterou vrací section().</summary>
        protected TextBox AddRow(string name, string caption, bool password)
        {
            TextBox tb = new TextBox();
            tb.Name = name;
            tb.Width = 250;
            tb.UseSystemPasswordChar = password;
            tb.TextChanged += delegate
            {
                if (loading)
                    return;
                dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(this);
            };
            Label lbl = new Label();
            lbl.Text = caption;
            lbl.AutoSize = true;
            lbl.Anchor = AnchorStyles.Left;
            table.Controls.Add(lbl);
            table.Controls.Add(tb);
            return tb;
        }

        /// <summary>Sekce config.xml, klíče a pole (klíč = Name pole); klíče s heslem se ukládají šifrované.</summary>
        protected abstract string Section { get; }

        protected abstract bool IsEncrypted(string key);

        /// <summary>Hodnota klíče key (pole stejného jména); stránka s jiným úložištěm než config.xml ji čte jinak.</summary>
        protected virtual string ReadValue(string key)
        {
            return InstanceInfo.Infrastructure.ConfigManager.ReadValue(Section, key);
        }

        protected virtual void WriteValue(string key, string value)
        {
            InstanceInfo.Infrastructure.ConfigManager.WriteValue(Section, key, value, IsEncrypted(key));
        }

        /// <summary>Zapise do sekce hodnoty, ktere stranka uklada spolu s poli, i kdyz pro ne pole nema.</summary>
        protected virtual void WriteOtherValues()
        {
        }

        public bool DataChanged
        {
            get { return dataChanged; }
        }

        public string SyncType
        {
            get { return null; }
        }

        public bool LoadSettings()
        {
            loading = true;
            try
            {
                foreach (Control c in table.Controls)
                    if (c is TextBox)
                        c.Text = ReadValue(c.Name) ?? string.Empty;
            }
            finally
            {
                loading = false;
            }
            dataChanged = false;
            return true;
        }

        public bool SaveSettings()
        {
            foreach (Control c in table.Controls)
                if (c is TextBox)
                    WriteValue(c.Name, c.Text.Trim());
            WriteOtherValues();
            InstanceInfo.Infrastructure.ConfigManager.SaveConfig(Path.Combine(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "Config"), "config.xml"));
            dataChanged = false;
            if (SaveTextEvent != null)
                SaveTextEvent(this);
            return true;
        }
    }
}
