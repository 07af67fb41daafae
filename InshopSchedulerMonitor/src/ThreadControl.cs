/*
 * A user control shows one warehouse's scheduler data in three top-docked group boxes: the running
 * task, the last finished task and the next planned task. The form creates it with itself as owner
 * for translated texts and calls UpdateData with each new FormDataEventArgs. Data returns the
 * latest args, which the form reads for the running state and for the service start time.
 * InitializeComponent builds the labels and the progress bar in code through addLabel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Scheduler;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    /// <summary>
    /// The page of one warehouse in the monitor: the task running now, the last finished one and the next planned,
    /// as the service's worker reports them (FormDataEventArgs).
    /// </summary>
    internal class ThreadControl : UserControl
    {
        /// <summary>
        /// The form is used only for getText, so the page's texts follow the form's language.
        /// </summary>
        private Form1 _form;
        /// <summary>
        /// Null until the first UpdateData; the form checks for null before reading it.
        /// </summary>
        private FormDataEventArgs _data;

        private GroupBox avgCurrentTask;
        private GroupBox avgLastTask;
        private GroupBox avgNextTask;
        private Label txActualTaskName;
        private Label lbCurrentPhase;
        private Label txCurrentPhase;
        private ProgressBar pRunProgress;
        private Label lbCurrentRunTime;
        private Label txCurrentRunStarted;
        private Label txLastRunName;
        private Label lbLastRunTime;
        private Label txLastRunStarted;
        private Label lbLastRunningTime;
        private Label txRunningTime;
        private Label lbLastResult;
        private Label txLastResult;
        private Label lbLastMsg;
        private Label txResMsg;
        private Label txNextRunName;
        private Label lbNextRunTime;
        private Label txNextRunTime;

        public ThreadControl(Form1 form)
        {
            _form = form;
            InitializeComponent();
            avgCurrentTask.Text = form.getText("ThreadControl.avgCurrentTask", "Právě je spuštěn úkol");
            avgLastTask.Text = form.getText("ThreadControl.avgLastTask", "Poslední dokončený úkol");
            avgNextTask.Text = form.getText("ThreadControl.avgNextTask", "Další úkol");
            lbCurrentPhase.Text = form.getText("ThreadControl.lbCurrentPhase", "Fáze");
            lbCurrentRunTime.Text = form.getText("ThreadControl.lbCurrentRunTime", "Čas spuštění:");
            lbLastMsg.Text = form.getText("ThreadControl.lbLastMsg", "Závěrečná zpráva:");
            lbLastResult.Text = form.getText("ThreadControl.lbLastResult", "Výsledek spuštění:");
            lbLastRunningTime.Text = form.getText("ThreadControl.lbLastRunningTime", "Doba trvání:");
            lbLastRunTime.Text = form.getText("ThreadControl.lbLastRunTime", "Čas spuštění:");
            lbNextRunTime.Text = form.getText("ThreadControl.lbNextRunTime", "Naplánován na:");
        }

        public FormDataEventArgs Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Shows the worker's latest data; the running task's box is shown only while a task runs.
        /// </summary>
        public void UpdateData(FormDataEventArgs data)
        {
            _data = data;
            // The pRunProgress flag on the data marks a running task and is not the ProgressBar
            // field of the same name.
            avgCurrentTask.Visible = data.pRunProgress;
            txActualTaskName.Text = data.txActualTaskName;
            txCurrentPhase.Text = data.Action;
            // Percentage is clamped to the bar's range, 0 to 100 by default, because a Value
            // outside that range throws; for example, 120 shows 100 and -5 shows 0.
            pRunProgress.Value = Math.Max(pRunProgress.Minimum, Math.Min(pRunProgress.Maximum, data.Percentage));
            txCurrentRunStarted.Text = data.txCurrentRunStarted;

            // An empty last task name means no task has finished yet, so the duration and result
            // labels are left blank.
            bool lastRun = !String.IsNullOrEmpty(data.txLastRunName);
            txLastRunName.Text = lastRun ? data.txLastRunName : _form.getText("NoTaskExecutedYet", "Dosud nebyl proveden žádný úkol.");
            txLastRunStarted.Text = data.txLastRunStarted;
            // The duration shows total hours, so a 27-hour run reads 27:00:00 rather than 3:00:00.
            txRunningTime.Text = lastRun ? String.Format("{0}:{1:00}:{2:00}", (int)data.txRunningTime.TotalHours, data.txRunningTime.Minutes, data.txRunningTime.Seconds) : String.Empty;
            // The result text is looked up under the enum name, with that name itself as the
            // default.
            txLastResult.Text = lastRun ? _form.getText("ThreadControl.TaskResult." + resultName(data.lastResult), resultName(data.lastResult)) : String.Empty;
            txResMsg.Text = data.txResMsg;

            bool nextRun = !String.IsNullOrEmpty(data.txNextRunName);
            txNextRunName.Text = nextRun ? data.txNextRunName : _form.getText("NoScheduledTask", "Není naplánován další úkol.");
            txNextRunTime.Text = data.txNextRunTime;
        }

        /// <summary>
        /// The name of a result in the texts (TaskResult.SUCCESS...); a value without a name is UNKNOWN.
        /// </summary>
        private static string resultName(TaskRunResultEnum result)
        {
            // Enum.IsDefined catches numbers cast to the enum outside its members, which ToString
            // would print as digits.
            return Enum.IsDefined(typeof(TaskRunResultEnum), result) ? result.ToString() : TaskRunResultEnum.UNKNOWN.ToString();
        }

        /// <summary>
        /// Labels are 17 pixels high with ellipsis, so long texts are cut at the label width; bold
        /// labels take a bold copy of the control's font.
        /// </summary>
        private Label addLabel(Control parent, int x, int y, int width, bool bold)
        {
            Label label = new Label();
            label.Location = new Point(x, y);
            label.Size = new Size(width, 17);
            label.AutoEllipsis = true;
            if (bold)
                label.Font = new Font(this.Font, FontStyle.Bold);
            parent.Controls.Add(label);
            return label;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.avgCurrentTask = new GroupBox();
            this.avgCurrentTask.Location = new Point(8, 8);
            this.avgCurrentTask.Size = new Size(440, 96);
            this.avgCurrentTask.Dock = DockStyle.Top;
            this.txActualTaskName = addLabel(avgCurrentTask, 10, 20, 420, true);
            this.lbCurrentPhase = addLabel(avgCurrentTask, 10, 40, 120, false);
            this.txCurrentPhase = addLabel(avgCurrentTask, 135, 40, 295, false);
            this.pRunProgress = new ProgressBar();
            this.pRunProgress.Location = new Point(10, 58);
            this.pRunProgress.Size = new Size(420, 12);
            this.avgCurrentTask.Controls.Add(this.pRunProgress);
            this.lbCurrentRunTime = addLabel(avgCurrentTask, 10, 74, 120, false);
            this.txCurrentRunStarted = addLabel(avgCurrentTask, 135, 74, 295, false);

            this.avgLastTask = new GroupBox();
            this.avgLastTask.Location = new Point(8, 110);
            this.avgLastTask.Size = new Size(440, 116);
            this.avgLastTask.Dock = DockStyle.Top;
            this.txLastRunName = addLabel(avgLastTask, 10, 20, 420, true);
            this.lbLastRunTime = addLabel(avgLastTask, 10, 40, 120, false);
            this.txLastRunStarted = addLabel(avgLastTask, 135, 40, 295, false);
            this.lbLastRunningTime = addLabel(avgLastTask, 10, 57, 120, false);
            this.txRunningTime = addLabel(avgLastTask, 135, 57, 295, false);
            this.lbLastResult = addLabel(avgLastTask, 10, 74, 120, false);
            this.txLastResult = addLabel(avgLastTask, 135, 74, 295, false);
            this.lbLastMsg = addLabel(avgLastTask, 10, 91, 120, false);
            this.txResMsg = addLabel(avgLastTask, 135, 91, 295, false);

            this.avgNextTask = new GroupBox();
            this.avgNextTask.Location = new Point(8, 232);
            this.avgNextTask.Size = new Size(440, 62);
            this.avgNextTask.Dock = DockStyle.Top;
            this.txNextRunName = addLabel(avgNextTask, 10, 20, 420, true);
            this.lbNextRunTime = addLabel(avgNextTask, 10, 40, 120, false);
            this.txNextRunTime = addLabel(avgNextTask, 135, 40, 295, false);

            // Docked from the top in this order; the running task's box takes no room while it is hidden.
            this.Controls.Add(this.avgNextTask);
            this.Controls.Add(this.avgLastTask);
            this.Controls.Add(this.avgCurrentTask);
            this.Padding = new Padding(8);
            this.Name = "ThreadControl";
            this.Size = new Size(456, 300);
            this.ResumeLayout(false);
        }
    }
}
