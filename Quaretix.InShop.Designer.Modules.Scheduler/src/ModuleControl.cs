/*
 * Hosts the scheduled-task module as a user control: a codebook grid fills the content panel, a
 * service status panel sits in the header, and a detail panel shows whichever task is selected in
 * the grid. Selection changes refresh the detail panel. Detail events go back to the grid or on to
 * the task service controller. Progress events from the controller are queued onto the detail
 * panel's thread. The constructor reads the static InstanceInfo.Infrastructure and
 * InstanceInfo.ModuleInstance, so both must be set before it runs.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules.Scheduler.Controls;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Modul jako user control, ktery se umisti do dialogu niz
    /// </summary>
    public class ModuleControl : System.Windows.Forms.UserControl
    {
        private delegate void RefreshGridDelegate();
        /// <summary>
        /// Its signature matches ScheduledTaskDetail.UpdateTaskProgress, so progress callbacks can
        /// be passed to BeginInvoke.
        /// </summary>
        private delegate void UpdateTaskProgressDelegate(TaskProgressChangedEventArgs args);

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Instance modulu
        /// </summary>
        private ScheduledTaskCodeBook codebook = null;

        /// <summary>
        /// Detail tasku na plne obrazovce
        /// </summary>
        private ScheduledTaskDetail fullDetail = null;

        private MSServiceStatusPanel msServiceStatusPanel = null;

        private System.Windows.Forms.Panel pModuleHeader;
        private System.Windows.Forms.Panel pModuleContent;
        private System.Windows.Forms.Timer serviceTimer;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ModuleControl()
        {
            // Must run first, because the codebook is placed into pModuleContent, which is created
            // here.
            InitializeComponent();

            codebook = new ScheduledTaskCodeBook();
            // Passes the module's unique ID and the ShowDetailClientArea flag.
            // ShowScheduledTaskDetail later adds the detail panel into the codebook's
            // DetailClientArea.
            CodebookHelper.InstantiateCodebook(pModuleContent, true, codebook, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker,
                new CodebookParameter("ShowDetailClientArea", true), new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID));
            
            
            codebook.OnGridSelectionChanged += new EventHandler(scheduledTaskCodebook_OnGridSelectionChanged);

            codebook.RefreshGrid();

            // Called directly after the refresh so the detail panel is created and matches the
            // initial selection even if no selection event fires.
            this.ShowScheduledTaskDetail();

            this.codebook.ServiceButtonClicked += new EventHandler(codebook_ServiceButtonClicked);
            msServiceStatusPanel = new MSServiceStatusPanel(InstanceInfo.Infrastructure.ShopInfo.Domain, "scheduletasks_enabled", InstanceInfo.Infrastructure);
            msServiceStatusPanel.OnChangeState += new EventHandler(msServiceStatusPanel_OnChangeState);
            msServiceStatusPanel.ServerUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
            msServiceStatusPanel.ServerPassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
            // Invoked once by hand so the content panel's enabled state matches the service state
            // before any change event arrives.
            msServiceStatusPanel_OnChangeState(this, EventArgs.Empty);

            msServiceStatusPanel.Dock = DockStyle.Top;
            pModuleHeader.Controls.Add(msServiceStatusPanel);

            // The controller is optional; without it there are no progress updates, and start,
            // stop and cancel requests do nothing.
            if (InstanceInfo.Infrastructure.TaskServiceController != null)
                InstanceInfo.Infrastructure.TaskServiceController.TaskProgressChanged += new EventHandler<TaskProgressChangedEventArgs>(TaskServiceController_TaskProgressChanged);
        }

        private void InitializeComponent()
        {
            this.pModuleHeader = new System.Windows.Forms.Panel();
            this.pModuleContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pModuleHeader
            // 
            this.pModuleHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pModuleHeader.Location = new System.Drawing.Point(0, 0);
            this.pModuleHeader.Name = "pModuleHeader";
            this.pModuleHeader.Size = new System.Drawing.Size(549, 43);
            this.pModuleHeader.TabIndex = 0;
            // 
            // pModuleContent
            // 
            this.pModuleContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pModuleContent.Location = new System.Drawing.Point(0, 43);
            this.pModuleContent.Name = "pModuleContent";
            this.pModuleContent.Size = new System.Drawing.Size(549, 283);
            this.pModuleContent.TabIndex = 1;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pModuleContent);
            this.Controls.Add(this.pModuleHeader);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(549, 326);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Ciselnik naplanovanych tasku
        /// </summary>
        public ScheduledTaskCodeBook CodeBook
        {
            get { return codebook; }
        }

        void msServiceStatusPanel_OnChangeState(object sender, EventArgs e)
        {
            // The content panel, holding grid and detail, is usable only while the status panel
            // reports ENABLED; every other state disables it.
            if (msServiceStatusPanel != null)
                pModuleContent.Enabled = msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.ENABLED;
        }

        void TaskServiceController_TaskProgressChanged(object sender, TaskProgressChangedEventArgs e)
        {
            // BeginInvoke queues UpdateTaskProgress on the thread that owns fullDetail and returns
            // without waiting for it. fullDetail is normally created in the constructor through
            // ShowScheduledTaskDetail.
            fullDetail.BeginInvoke(new UpdateTaskProgressDelegate(fullDetail.UpdateTaskProgress), e);
        }

        /// <summary>
        /// Uklid
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (serviceTimer != null) serviceTimer.Enabled = false;
            // Unsubscribing stops the controller from calling into this control once it is
            // disposed.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.TaskServiceController != null) InstanceInfo.Infrastructure.TaskServiceController.TaskProgressChanged -= TaskServiceController_TaskProgressChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void codebook_ServiceButtonClicked(object sender, EventArgs e)
        {
            try
            {
                // RUNNING and RUNNINGNOTCONNECTED lead to a stop, STOPPED leads to a start, and
                // any other status does nothing.
                if (codebook.ServiceStatus == ServiceStatusEnum.RUNNING || codebook.ServiceStatus == ServiceStatusEnum.RUNNINGNOTCONNECTED)
                    stopService();
                else if (codebook.ServiceStatus == ServiceStatusEnum.STOPPED)
                {
                    startService();
                }
            }
            catch (Exception)
            {
                // Any exception from starting or stopping is reported to the user as a missing
                // administrator permission, whatever its real cause.
                string text = "Spouštět a zastavovat službu smí jen administrátor";
                MessageBox.Show(getText("msgPermissionMissingForServiceStateChange", text), getText("captionPermissionMissing", "Nedostatečná oprávnění"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Looks up "MainCodeBook." + key in the "ScheduledTasks" section, so the key
        /// "captionPermissionMissing" becomes "MainCodeBook.captionPermissionMissing". Returns def
        /// when there is no language manager or the lookup gives null or an empty string.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string text = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "MainCodeBook." + key);
                if (String.IsNullOrEmpty(text))
                    return def;
                else
                    return text;
            }
            else
                return def;
        }

        /// <summary>
        /// Destruktor
        /// </summary>
        ~ModuleControl()
        {
            if (serviceTimer != null) serviceTimer.Enabled = false;
            serviceTimer = null;
        }

        /// <summary>
        /// Spusteni sluzby
        /// </summary>
        private void startService()
        {
            if (InstanceInfo.Infrastructure.TaskServiceController != null)
                InstanceInfo.Infrastructure.TaskServiceController.StartService();
        }

        /// <summary>
        /// Zastaveni sluzby
        /// </summary>
        private void stopService()
        {
            if (InstanceInfo.Infrastructure.TaskServiceController != null)
                InstanceInfo.Infrastructure.TaskServiceController.StopService();
        }

        /// <summary>
        /// Zmena vyberu v gridu
        /// </summary>
        void scheduledTaskCodebook_OnGridSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                ShowScheduledTaskDetail();
            }
            catch (Exception exception)
            {
                // Failures are logged rather than rethrown, so a bad selection cannot break the
                // grid's event handling.
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Zobrazi task v detailni casti
        /// </summary>
        public void ShowScheduledTaskDetail()
        {
            try
            {
                // The detail panel is built only once, on the first call, and reused for every
                // later selection.
                if (fullDetail == null)
                {
                    fullDetail = new ScheduledTaskDetail();
                    // Grows the detail window by the shortfall. For example, with a client height
                    // of 200 and a detail height of 260, the window grows by 60.
                    if (codebook.DetailClientArea.ClientSize.Height < fullDetail.Height)
                        codebook.DetailWindowClientArea.Height += fullDetail.Height - codebook.DetailClientArea.ClientSize.Height;
                    fullDetail.Left = 0;
                    fullDetail.Top = 0;
                    // Starts at the area's full size and is then anchored on all four sides, so it
                    // stretches as the area resizes.
                    fullDetail.Size = codebook.DetailClientArea.ClientSize;
                    codebook.DetailClientArea.Controls.Add(fullDetail);
                    fullDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    fullDetail.TaskChanged += new EventHandler(fullDetail_TaskChanged);
                    fullDetail.TaskCancelRequested += new EventHandler<TaskChangedEventArgs>(fullDetail_TaskCancelRequested);
                }

                // A selection that is not a ScheduledTask, including no selection at all, hides
                // the detail panel instead of showing stale data.
                ScheduledTask task = codebook.GetSelectedObject() as ScheduledTask;
                if (task != null)
                {
                    fullDetail.ShowScheduledTaskInfo(task);
                    fullDetail.Visible = true;
                }
                else
                    fullDetail.Visible = false;
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Pozadavek na zruseni tasku
        /// </summary>
        void fullDetail_TaskCancelRequested(object sender, TaskChangedEventArgs e)
        {
            if (InstanceInfo.Infrastructure.TaskServiceController != null)
            {
                // Forwards the task ID from the event arguments to the controller; without a
                // controller the request is dropped.
                InstanceInfo.Infrastructure.TaskServiceController.CancelTask(e.IDScheduledTask);
            }
        }

        /// <summary>
        /// Obnoven task
        /// </summary>
        void fullDetail_TaskChanged(object sender, EventArgs e)
        {
            // Repaints only the selected task's grid row, found by its CollectionIndex, so changes
            // made in the detail panel show in the grid.
            int index = (codebook.GetSelectedObject() as ScheduledTask).CollectionIndex;
            codebook.DataGrid.InvalidateRow(index);
        }
    }
}
