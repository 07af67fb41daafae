/*
 * Drop-down button offering up to five data exchange actions for one sync type. LoadStrips takes a
 * SyncStructure, keeps only the items whose flags are set, stores the structure and calls
 * UpdateGui. UpdateGui builds each item's text from LanguageManager strings chosen by SyncType and
 * attaches the click handlers once. Each handler calls BeforeAction if it is assigned, then asks
 * the inter-module invoker to run "RunExchangeFromAgend" on the "Exchange" module with the stored
 * SyncType, a flag and a number. Infrastructure must be set and LoadStrips called before UpdateGui
 * or any click, because both read infrastructure and _structure.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;

using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class DataExchangeStrip : ToolStripDropDownButton
    {
        /// <summary>
        /// A public delegate field rather than an event, so any caller can replace it outright.
        /// Every click handler invokes it synchronously, with the clicked item as sender, just
        /// before the exchange call.
        /// </summary>
        public EventHandler BeforeAction;

        /// <summary>
        /// Configuration passed to LoadStrips. Each bool decides whether its menu item is shown,
        /// and SyncType picks the text keys and is forwarded unchanged to the exchange call.
        /// </summary>
        public struct SyncStructure
        {
            public bool SyncEnabled;
            public bool UploadChanges;
            public bool UploadAll;
            public bool DownloadChanges;
            public bool DownloadAll;
            public string SyncType;
        }
        /// <summary>
        /// The five items stay referenced here even when LoadStrips leaves them out of
        /// DropDownItems, so a later LoadStrips can add them back with their handlers still
        /// attached.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsSync;
        private System.Windows.Forms.ToolStripButton tsDownloadChanges;
        private System.Windows.Forms.ToolStripButton tsDownloadAll;
        private System.Windows.Forms.ToolStripButton tsUploadChanges;
        private System.Windows.Forms.ToolStripButton tsUploadAll;

        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Holds default values until LoadStrips runs, so SyncType is null before then and
        /// GetAgendLabel would throw on ToLower.
        /// </summary>
        private SyncStructure _structure;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataExchangeStrip));
            this.tsSync = new System.Windows.Forms.ToolStripButton();
            this.tsDownloadChanges = new System.Windows.Forms.ToolStripButton();
            this.tsDownloadAll = new System.Windows.Forms.ToolStripButton();
            this.tsUploadChanges = new System.Windows.Forms.ToolStripButton();
            this.tsUploadAll = new System.Windows.Forms.ToolStripButton();
            // 
            // tsSync
            // 
            this.tsSync.Image = ((System.Drawing.Image)(resources.GetObject("tsSync.Image")));
            this.tsSync.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSync.Name = "tsSync";
            this.tsSync.Size = new System.Drawing.Size(105, 20);
            this.tsSync.Text = "toolStripButton1";
            // 
            // tsDownloadChanges
            // 
            this.tsDownloadChanges.Image = ((System.Drawing.Image)(resources.GetObject("tsDownloadChanges.Image")));
            this.tsDownloadChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDownloadChanges.Name = "tsDownloadChanges";
            this.tsDownloadChanges.Size = new System.Drawing.Size(105, 20);
            this.tsDownloadChanges.Text = "toolStripButton2";
            // 
            // tsDownloadAll
            // 
            this.tsDownloadAll.Image = ((System.Drawing.Image)(resources.GetObject("tsDownloadAll.Image")));
            this.tsDownloadAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDownloadAll.Name = "tsDownloadAll";
            this.tsDownloadAll.Size = new System.Drawing.Size(105, 20);
            this.tsDownloadAll.Text = "toolStripButton3";
            // 
            // tsUploadChanges
            // 
            this.tsUploadChanges.Image = ((System.Drawing.Image)(resources.GetObject("tsUploadChanges.Image")));
            this.tsUploadChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsUploadChanges.Name = "tsUploadChanges";
            this.tsUploadChanges.Size = new System.Drawing.Size(105, 20);
            this.tsUploadChanges.Text = "toolStripButton4";
            // 
            // tsUploadAll
            // 
            this.tsUploadAll.Image = ((System.Drawing.Image)(resources.GetObject("tsUploadAll.Image")));
            this.tsUploadAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsUploadAll.Name = "tsUploadAll";
            this.tsUploadAll.Size = new System.Drawing.Size(105, 20);
            this.tsUploadAll.Text = "toolStripButton5";
            // 
            // DataExchangeStrip
            // 
            this.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsSync,
            this.tsDownloadChanges,
            this.tsDownloadAll,
            this.tsUploadChanges,
            this.tsUploadAll});
            this.Image = ((System.Drawing.Image)(Quaretix.InShop.Designer.GUI.Components.Properties.Resources.sync));
            this.Size = new System.Drawing.Size(25, 96);
        }
        /// <summary>
        /// Set by the first UpdateGui call so that later calls, such as each further LoadStrips, do
        /// not subscribe the handlers again; without it one click would start the exchange once per
        /// earlier call.
        /// </summary>
        private bool SyncHandled = false;
        

        public DataExchangeStrip()
        {
            InitializeComponent();
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }


        /// <summary>
        /// Maps SyncType, compared after ToLower so case does not matter, to the LanguageManager
        /// key used in the single-action texts; any other value gives -1.
        /// </summary>
        int GetAgendLabel()
        {
            switch (_structure.SyncType.ToLower())
            {
                case "catalogue":
                    return 1224;
                case "orders":
                    return 1226;
                case "customers":
                    return 1225;
                case "settings":
                    return 1227;
                case "layout":
                    return 1228;
            }

            return -1;
        }

        /// <summary>
        /// Same mapping as GetAgendLabel but to the keys used by the two "all" items; unknown types
        /// again give -1.
        /// </summary>
        int GetAgendLabelAll()
        {
            switch (_structure.SyncType.ToLower())
            {
                case "catalogue":
                    return 1229;
                case "orders":
                    return 1231;
                case "customers":
                    return 1230;
                case "settings":
                    return 1232;
                case "layout":
                    return 1233;
            }

            return -1;
        }

        /// <summary>
        /// Each text is a format string from LanguageManager whose placeholder is filled with the
        /// sync-type label string. For example, SyncType "Orders" fills key 1222 with the string
        /// for key 1226 on the download-changes item.
        /// </summary>
        public void UpdateGui()
        {
            this.Text = string.Format(infrastructure.LanguageManager.GetString(1217), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            this.ToolTipText = string.Format(infrastructure.LanguageManager.GetString(1218), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            this.tsDownloadAll.Text = string.Format(infrastructure.LanguageManager.GetString(1223), infrastructure.LanguageManager.GetString(GetAgendLabelAll()));
            this.tsDownloadChanges.ToolTipText = this.tsDownloadChanges.Text = string.Format(infrastructure.LanguageManager.GetString(1222), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            this.tsSync.ToolTipText = this.tsSync.Text = string.Format(infrastructure.LanguageManager.GetString(1219), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            this.tsUploadAll.ToolTipText = this.tsUploadAll.Text = string.Format(infrastructure.LanguageManager.GetString(1221), infrastructure.LanguageManager.GetString(GetAgendLabelAll()));
            this.tsUploadChanges.ToolTipText = this.tsUploadChanges.Text = string.Format(infrastructure.LanguageManager.GetString(1220), infrastructure.LanguageManager.GetString(GetAgendLabel()));
            
            if (!SyncHandled)
            {
                tsSync.Click += new System.EventHandler(tsSync_Click);
                tsUploadAll.Click += new System.EventHandler(tsSendAll_Click);
                tsUploadChanges.Click += new System.EventHandler(tsSendChanges_Click);
                tsDownloadAll.Click += new System.EventHandler(tsDownloadAll_Click);
                tsDownloadChanges.Click += new System.EventHandler(tsDownloadChanges_Click);

                SyncHandled = true;
            }
        }

        /// <summary>
        /// Passes false and 0. The other handlers pass false for the changes items or true for the
        /// all items, plus 1 from the upload items and 2 from the download items. Unlike them, this
        /// handler leaves the button enabled during the call.
        /// </summary>
        void tsSync_Click(object sender, System.EventArgs e)
        {
            if(BeforeAction != null)
                this.BeforeAction(sender, e);

            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend",
                               _structure.SyncType, false, 0);
        }

        void tsSendChanges_Click(object sender, System.EventArgs e)
        {
            // Disabled for the duration of the synchronous call, so the drop-down can't be used
            // again until InvokeModuleMethod returns.
            this.Enabled = false;

            if (BeforeAction != null)
                this.BeforeAction(sender, e);

            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend",
                               _structure.SyncType, false, 1);
            this.Enabled = true;
        }

        void tsSendAll_Click(object sender, System.EventArgs e)
        {
            this.Enabled = false;

            if (BeforeAction != null)
                this.BeforeAction(sender, e);

            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend",
                               _structure.SyncType, true, 1);
            this.Enabled = true;
        }

        void tsDownloadChanges_Click(object sender, System.EventArgs e)
        {
            this.Enabled = false;

            if (BeforeAction != null)
                this.BeforeAction(sender, e);

            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend",
                               _structure.SyncType, false, 2);
            this.Enabled = true;
        }

        void tsDownloadAll_Click(object sender, System.EventArgs e)
        {
            this.Enabled = false;

            if (BeforeAction != null)
                this.BeforeAction(sender, e);

            infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend",
                               _structure.SyncType, true, 2);
            this.Enabled = true;
        }

        /// <summary>
        /// Clearing first makes repeated calls replace the menu rather than append to it. Items are
        /// added in a fixed order (sync, upload changes, upload all, download changes, download
        /// all), regardless of their order in InitializeComponent.
        /// </summary>
        public void LoadStrips(SyncStructure structure)
        {
            this.DropDownItems.Clear();

            if(structure.SyncEnabled)
                this.DropDownItems.Add(tsSync);
            if(structure.UploadChanges)
                this.DropDownItems.Add(tsUploadChanges);
            if (structure.UploadAll)
                this.DropDownItems.Add(tsUploadAll);
            if (structure.DownloadChanges)
                this.DropDownItems.Add(tsDownloadChanges);
            if (structure.DownloadAll)
                this.DropDownItems.Add(tsDownloadAll);

            // Stored before UpdateGui because UpdateGui and the click handlers read SyncType from
            // this copy.
            _structure = structure;

            UpdateGui();
        }
    }
}
