/*
 * Edits the three watermark settings on three tabs, each tab a SingleSettingControl paired by
 * index with a SUBSECTIONS entry. Init gives the editors the infrastructure and file system and
 * localizes the texts. LoadSettings reads each subsection into a new WatermarkSetting by
 * reflection over WatermarkSetting.GetSettingProperties and marks each tab's own changes.
 * SaveSettings writes the editors' settings back the same way, adds the BASIC values and saves the
 * section.
 */
namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Modules.Watermarking;

    /// <summary>
    /// The three watermark settings of the catalogue pictures (large pictures, thumbnails, very small
    /// pictures), stored in the global settings section WATERMARKING: subsections FULL, THUMB and SMALL
    /// hold one WatermarkSetting each (a value per property), BASIC holds Enabled, UseSmallSetting and
    /// SmallWidth. A change on one tab is carried to the next tabs where that value was not changed.
    /// </summary>
    public partial class AllWatermarkSettingsControl : UserControl
    {
        public const string SECTION = "WATERMARKING";
        public const string SUBSECTION_BASIC = "BASIC";
        /// <summary>
        /// Index i here belongs to _controls[i]: FULL to the first tab, THUMB to the second, SMALL
        /// to the third.
        /// </summary>
        public static readonly string[] SUBSECTIONS = { "FULL", "THUMB", "SMALL" };

        private SingleSettingControl[] _controls;
        /// <summary>
        /// Set while a change is being copied to later tabs, so OnValueChange events raised by that
        /// copying are ignored.
        /// </summary>
        private bool _propagating = false;

        public AllWatermarkSettingsControl()
        {
            InitializeComponent();
            _controls = new SingleSettingControl[] { settingControl1, settingControl2, settingControl3 };
            // Only the first two tabs subscribe, because the third is last and has no later tab to
            // copy to.
            settingControl1.OnValueChange += new EventHandler<SingleSettingControl.ValueChangeEventArgs>(settingControl_OnValueChange);
            settingControl2.OnValueChange += new EventHandler<SingleSettingControl.ValueChangeEventArgs>(settingControl_OnValueChange);
        }

        /// <summary>
        /// The children get the infrastructure (and their own texts) first, so the texts this control
        /// sets on them (CheckEnabledText) are not overwritten.
        /// </summary>
        public void Init(DesignerInfrastructure infrastructure, Quaretix.InShop.Designer.SQLFS.SQLFileSystem sqlFileSystem)
        {
            foreach (SingleSettingControl control in _controls)
            {
                control.SqlFileSystem = sqlFileSystem;
                control.Infrastructure = infrastructure;
            }
            infrastructure.LanguageManager.LocalizeControl(this);
            // InfoPanel hides Control.Text, which LocalizeControl cannot tell apart
            info1.Text = infrastructure.LanguageManager.GetString("AllWatermarkSettingsControl.info1");
            info2.Text = infrastructure.LanguageManager.GetString("AllWatermarkSettingsControl.info2");
            info3.Text = infrastructure.LanguageManager.GetString("AllWatermarkSettingsControl.info3");
        }

        public WatermarkSetting GetSetting(int index)
        {
            // The index runs from 0 to 2 in SUBSECTIONS order; any other index throws
            // IndexOutOfRangeException.
            return _controls[index].WatermarkSetting;
        }

        public bool UseSmallSetting
        {
            get { return chkUseSmallSetting.Checked; }
        }

        public int SmallWidth
        {
            // Converted from the editor's decimal value.
            get { return (int)numSmallWidth.Value; }
        }

        #region Load and save

        public void LoadSettings(GlobalSettSection section)
        {
            WatermarkSetting previous = null;
            for (int i = 0; i < _controls.Length; i++)
            {
                WatermarkSetting setting = readSetting(section, SUBSECTIONS[i]);
                // first tab: the user's changes against the defaults; next tabs: the differences against the previous tab
                if (previous == null)
                    _controls[i].ParentSetting = setting;
                else
                    _controls[i].OriginalChangedFields = WatermarkSetting.getDifferentAttributes(setting, previous);
                _controls[i].WatermarkSetting = setting;
                // previous is this tab's setting as read, so the third tab's changed fields are
                // measured against the second tab as stored, not against the defaults.
                previous = setting;
            }

            object value = section.FindValue(SUBSECTION_BASIC, "UseSmallSetting");
            // A missing or non-bool value reads as unchecked.
            chkUseSmallSetting.Checked = value is bool && (bool)value;
            value = section.FindValue(SUBSECTION_BASIC, "SmallWidth");
            if (value is int)
                numSmallWidth.Value = Math.Min(numSmallWidth.Maximum, Math.Max(numSmallWidth.Minimum, (int)value));
            // Set here as well because CheckedChanged does not fire when Checked keeps its value;
            // loading false into the initially unchecked box would otherwise leave the third tab
            // enabled.
            settingControl3.Enabled = chkUseSmallSetting.Checked;
        }

        public void SaveSettings(GlobalSettSection section)
        {
            bool enabled = false;
            for (int i = 0; i < _controls.Length; i++)
            {
                WatermarkSetting setting = _controls[i].WatermarkSetting;
                writeSetting(section, SUBSECTIONS[i], setting);
                // FULL and THUMB always count, while SMALL counts only while its separate setting
                // is used; e.g. only SMALL enabled with the box unchecked stores Enabled as false.
                if (setting.Enabled && (i < 2 || chkUseSmallSetting.Checked))
                    enabled = true;
            }
            section.SetValue(SUBSECTION_BASIC, "Enabled", enabled);
            section.SetValue(SUBSECTION_BASIC, "UseSmallSetting", chkUseSmallSetting.Checked);
            section.SetValue(SUBSECTION_BASIC, "SmallWidth", (int)numSmallWidth.Value);
            // Written only after all subsections and BASIC values are set.
            section.Save();
        }

        /// <summary>
        /// A value not stored yet keeps its default. Colours are stored as ARGB numbers, enums as numbers.
        /// </summary>
        private static WatermarkSetting readSetting(GlobalSettSection section, string subSection)
        {
            WatermarkSetting setting = new WatermarkSetting();
            foreach (PropertyInfo pi in WatermarkSetting.GetSettingProperties())
            {
                object value = section.FindValue(subSection, pi.Name);
                if (value == null)
                    continue;
                // Colours and enums go through Convert.ToInt32, which accepts any stored numeric
                // type or numeric string; other values are converted to the property's type, e.g.
                // a stored string "5" for an int property.
                if (pi.PropertyType == typeof(Color))
                    value = Color.FromArgb(Convert.ToInt32(value));
                else if (pi.PropertyType.IsEnum)
                    value = Enum.ToObject(pi.PropertyType, Convert.ToInt32(value));
                else
                    value = Convert.ChangeType(value, pi.PropertyType);
                pi.SetValue(setting, value, null);
            }
            return setting;
        }

        private static void writeSetting(GlobalSettSection section, string subSection, WatermarkSetting setting)
        {
            foreach (PropertyInfo pi in WatermarkSetting.GetSettingProperties())
            {
                object value = pi.GetValue(setting, null);
                // This is the reverse of readSetting's conversions; a null value is stored as an
                // empty string, so a null string property reads back as empty.
                if (value is Color)
                    value = ((Color)value).ToArgb();
                else if (value is Enum)
                    value = Convert.ToInt32(value);
                else if (value == null)
                    value = string.Empty;
                section.SetValue(subSection, pi.Name, value);
            }
        }

        #endregion

        /// <summary>
        /// A value changed on a tab is copied to the following tabs that have not changed it themselves.
        /// </summary>
        private void settingControl_OnValueChange(object sender, SingleSettingControl.ValueChangeEventArgs e)
        {
            if (_propagating) return;
            // The changed property is looked up by name; a name WatermarkSetting does not have is
            // ignored.
            PropertyInfo pi = typeof(WatermarkSetting).GetProperty(e.property);
            if (pi == null) return;

            _propagating = true;
            try
            {
                // Starts at the tab after the sender; a sender not in _controls gives IndexOf -1
                // and so starts at the first tab.
                for (int i = Array.IndexOf(_controls, sender) + 1; i < _controls.Length; i++)
                {
                    SingleSettingControl next = _controls[i];
                    // The first later tab that changed this property itself stops the copying for
                    // all tabs after it too. E.g. when tab 1 changes a value, tab 2 takes it if it
                    // has not changed it; if tab 2 has changed it, tab 3 is left alone as well.
                    if (next.IsPropertyChanged(e.property))
                        break;
                    // The tab's own changes are collected before its setting is replaced and are
                    // handed back as OriginalChangedFields. The copied property is never among
                    // them, since a tab that changed it stops the loop above.
                    List<string> changed = new List<string>();
                    foreach (PropertyInfo p in WatermarkSetting.GetSettingProperties())
                        if (next.IsPropertyChanged(p.Name))
                            changed.Add(p.Name);
                    // A clone is changed so that the object the tab holds is not altered in place.
                    WatermarkSetting setting = next.WatermarkSetting.Clone();
                    pi.SetValue(setting, e.newValue, null);
                    next.OriginalChangedFields = changed.ToArray();
                    next.WatermarkSetting = setting;
                }
            }
            finally
            {
                // Reset in finally, so an exception during copying does not leave later changes
                // ignored.
                _propagating = false;
            }
        }

        private void chkUseSmallSetting_CheckedChanged(object sender, EventArgs e)
        {
            // The third tab can be edited only while a separate setting for small pictures is
            // used.
            settingControl3.Enabled = chkUseSmallSetting.Checked;
        }
    }

    #region Designer
    partial class AllWatermarkSettingsControl
    {
        /// <summary>
        /// Holds numSmallWidth, which is created with it, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private InfoPanel info1;
        private InfoPanel info2;
        private InfoPanel info3;
        private SingleSettingControl settingControl1;
        private SingleSettingControl settingControl2;
        private SingleSettingControl settingControl3;
        private Panel pnlSmall;
        private CheckBox chkUseSmallSetting;
        private PKNumericUpDown numSmallWidth;
        private Label lblSmallWidthPixel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.info1 = new InfoPanel();
            this.info2 = new InfoPanel();
            this.info3 = new InfoPanel();
            this.settingControl1 = new SingleSettingControl();
            this.settingControl2 = new SingleSettingControl();
            this.settingControl3 = new SingleSettingControl();
            this.pnlSmall = new Panel();
            this.chkUseSmallSetting = new CheckBox();
            this.numSmallWidth = new PKNumericUpDown(this.components);
            this.lblSmallWidthPixel = new Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.pnlSmall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.settingControl1);
            this.tabPage1.Controls.Add(this.info1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Velké obrázky";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.settingControl2);
            this.tabPage2.Controls.Add(this.info2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Náhledy";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.settingControl3);
            this.tabPage3.Controls.Add(this.pnlSmall);
            this.tabPage3.Controls.Add(this.info3);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Ostatní";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // info1, info2, info3
            // 
            foreach (InfoPanel info in new InfoPanel[] { this.info1, this.info2, this.info3 })
            {
                info.DefaultParagraphBottomMargin = 10F;
                info.Dock = DockStyle.Top;
                info.Size = new Size(740, 50);
            }
            this.info1.Name = "info1";
            this.info2.Name = "info2";
            this.info3.Name = "info3";
            // 
            // settingControl1, settingControl2, settingControl3
            // 
            this.settingControl1.Dock = DockStyle.Fill;
            this.settingControl1.Name = "settingControl1";
            this.settingControl2.Dock = DockStyle.Fill;
            this.settingControl2.Name = "settingControl2";
            this.settingControl3.Dock = DockStyle.Fill;
            this.settingControl3.Name = "settingControl3";
            // 
            // pnlSmall
            // 
            this.pnlSmall.Controls.Add(this.lblSmallWidthPixel);
            this.pnlSmall.Controls.Add(this.numSmallWidth);
            this.pnlSmall.Controls.Add(this.chkUseSmallSetting);
            this.pnlSmall.Dock = DockStyle.Top;
            this.pnlSmall.Name = "pnlSmall";
            this.pnlSmall.Size = new Size(740, 30);
            // 
            // chkUseSmallSetting
            // 
            this.chkUseSmallSetting.AutoSize = true;
            this.chkUseSmallSetting.Location = new Point(16, 7);
            this.chkUseSmallSetting.Name = "chkUseSmallSetting";
            this.chkUseSmallSetting.Text = "Použít jiné nastavení pro obrázky s šířkou menší než:";
            this.chkUseSmallSetting.CheckedChanged += new EventHandler(this.chkUseSmallSetting_CheckedChanged);
            // 
            // numSmallWidth
            // 
            this.numSmallWidth.Location = new Point(330, 5);
            this.numSmallWidth.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numSmallWidth.Name = "numSmallWidth";
            this.numSmallWidth.Size = new Size(60, 20);
            this.numSmallWidth.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // lblSmallWidthPixel
            // 
            this.lblSmallWidthPixel.AutoSize = true;
            this.lblSmallWidthPixel.Location = new Point(396, 8);
            this.lblSmallWidthPixel.Name = "lblSmallWidthPixel";
            this.lblSmallWidthPixel.Text = "pixelů";
            // 
            // AllWatermarkSettingsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "AllWatermarkSettingsControl";
            this.Size = new Size(748, 620);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.pnlSmall.ResumeLayout(false);
            this.pnlSmall.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallWidth)).EndInit();
            this.ResumeLayout(false);
        }
    }
    #endregion
}
