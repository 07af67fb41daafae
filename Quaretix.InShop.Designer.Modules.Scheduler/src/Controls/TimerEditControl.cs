/*
 * Edits a TaskTiming: base start date and time, an enabled flag, a repeat flag and a repeat period
 * given as a count and a unit. ShowTiming copies a timing into the controls with loading set, so
 * field changes do not raise Changed; UpdateTiming writes the controls back into a timing.
 * Localize fills the unit combo in UNITS order. The combo starts empty, so Localize must run
 * before ShowTiming selects a unit. Every field change also enables or disables the period fields
 * to match the repeat check box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Controls
{
	/// <summary>
	/// Nacasovani ulohy (TaskTiming): cas spusteni, opakovani po zadanem poctu jednotek a povoleni.
	/// </summary>
	public class TimerEditControl : UserControl
	{
		/// <summary>
		/// UNITS and UNIT_KEYS are parallel: combo index i shows the text for UNIT_KEYS[i] and
		/// stands for UNITS[i], so both arrays must keep the same order.
		/// </summary>
		private static readonly PeriodUnitEnum[] UNITS = { PeriodUnitEnum.Minute, PeriodUnitEnum.Hour, PeriodUnitEnum.Day, PeriodUnitEnum.Week, PeriodUnitEnum.Month };
		private static readonly string[] UNIT_KEYS = { "TimerEditControl.comboperiodUnit1.Items:Minutes", "TimerEditControl.comboperiodUnit1.items:Hours",
			"TimerEditControl.comborepeatType.Items:Daily", "TimerEditControl.comborepeatType.Items:Weekly", "TimerEditControl.comborepeatType.Items:Monthly" };

		private Label lblBaseTime;
		private DateTimePicker dtpBaseTime;
		private CheckBox checkRepeat;
		private Label lblMinHourPeriodCount;
		private NumericUpDown nudPeriod;
		private ComboBox comboPeriodUnit;
		private CheckBox checkTimerEnabled;
		private bool loading = false;

		/// <summary>
		/// Zmena nektereho pole nacasovani
		/// </summary>
		public event EventHandler Changed;

		public TimerEditControl()
		{
			lblBaseTime = new Label();
			lblBaseTime.AutoSize = true;
			lblBaseTime.Location = new Point(0, 4);
			dtpBaseTime = new DateTimePicker();
			dtpBaseTime.Name = "dtpBaseTime";
			dtpBaseTime.Format = DateTimePickerFormat.Custom;
			dtpBaseTime.CustomFormat = "dd.MM.yyyy HH:mm";
			dtpBaseTime.Location = new Point(110, 0);
			dtpBaseTime.Size = new Size(150, 20);
			checkTimerEnabled = new CheckBox();
			checkTimerEnabled.Name = "checkTimerEnabled";
			checkTimerEnabled.Location = new Point(280, 0);
			checkTimerEnabled.Size = new Size(120, 20);
			checkRepeat = new CheckBox();
			checkRepeat.Name = "checkRepeat";
			checkRepeat.Location = new Point(0, 30);
			checkRepeat.Size = new Size(100, 20);
			lblMinHourPeriodCount = new Label();
			lblMinHourPeriodCount.AutoSize = true;
			lblMinHourPeriodCount.Location = new Point(110, 33);
			nudPeriod = new NumericUpDown();
			nudPeriod.Name = "nudPeriod";
			// Period limits of 1 to 9999; ShowTiming clamps stored values into this range.
			nudPeriod.Minimum = 1;
			nudPeriod.Maximum = 9999;
			nudPeriod.Location = new Point(170, 30);
			nudPeriod.Size = new Size(60, 20);
			comboPeriodUnit = new ComboBox();
			comboPeriodUnit.Name = "comboPeriodUnit";
			comboPeriodUnit.DropDownStyle = ComboBoxStyle.DropDownList;
			comboPeriodUnit.Location = new Point(240, 30);
			comboPeriodUnit.Size = new Size(120, 21);

			dtpBaseTime.ValueChanged += new EventHandler(fieldChanged);
			checkTimerEnabled.CheckedChanged += new EventHandler(fieldChanged);
			checkRepeat.CheckedChanged += new EventHandler(fieldChanged);
			nudPeriod.ValueChanged += new EventHandler(fieldChanged);
			comboPeriodUnit.SelectedIndexChanged += new EventHandler(fieldChanged);

			Controls.AddRange(new Control[] { lblBaseTime, dtpBaseTime, checkTimerEnabled, checkRepeat, lblMinHourPeriodCount, nudPeriod, comboPeriodUnit });
			Size = new Size(400, 56);
		}

		/// <summary>
		/// Texty poli
		/// </summary>
		public void Localize(LanguageManager languageManager)
		{
			lblBaseTime.Text = languageManager.GetString("ScheduledTasks", "TimerEditControl.lblBaseTime");
			checkRepeat.Text = languageManager.GetString("ScheduledTasks", "TimerEditControl.checkRepeat");
			lblMinHourPeriodCount.Text = languageManager.GetString("ScheduledTasks", "TimerEditControl.lblMinHourPeriodCount");
			checkTimerEnabled.Text = languageManager.GetString("ScheduledTasks", "TimerEditControl.checkTimerEnabled");
			// The selection survives re-localizing: Clear resets it to -1 and the old index is
			// restored afterwards. On the first call that index is -1, which is allowed. Restoring
			// it can raise Changed when loading is not set.
			int selected = comboPeriodUnit.SelectedIndex;
			comboPeriodUnit.Items.Clear();
			foreach (string key in UNIT_KEYS)
				comboPeriodUnit.Items.Add(languageManager.GetString("ScheduledTasks", key));
			comboPeriodUnit.SelectedIndex = selected;
		}

		void fieldChanged(object sender, EventArgs e)
		{
			// Count and unit are usable only for a repeating timing. This runs even while loading.
			nudPeriod.Enabled = comboPeriodUnit.Enabled = checkRepeat.Checked;
			if (!loading && Changed != null)
				Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Zobrazi nacasovani
		/// </summary>
		public void ShowTiming(TaskTiming timing)
		{
			loading = true;
			try
			{
				DateTime baseTime = timing.BaseDateTime;
				// DateTimePicker rejects values outside MinDate..MaxDate, so an out-of-range
				// stored time, such as DateTime.MinValue, is shown as the current time.
				dtpBaseTime.Value = baseTime < dtpBaseTime.MinDate || baseTime > dtpBaseTime.MaxDate ? DateTime.Now : baseTime;
				checkTimerEnabled.Checked = timing.Enabled;
				checkRepeat.Checked = timing.TimingType == TimingTypeEnum.Repeat;
				// Clamped to the control's range: a period of 0 shows as 1, and 20000 shows as
				// 9999.
				nudPeriod.Value = Math.Max(1, Math.Min(9999, timing.Period));
				// A unit not found in UNITS gives IndexOf -1, which becomes index 0, Minute.
				comboPeriodUnit.SelectedIndex = Math.Max(0, Array.IndexOf(UNITS, timing.PeriodUnit));
				// Set here as well, because fieldChanged runs only if some field value actually
				// changed.
				nudPeriod.Enabled = comboPeriodUnit.Enabled = checkRepeat.Checked;
			}
			finally
			{
				loading = false;
			}
		}

		/// <summary>
		/// Zapise pole do nacasovani
		/// </summary>
		public void UpdateTiming(TaskTiming timing)
		{
			timing.BaseDateTime = dtpBaseTime.Value;
			timing.Enabled = checkTimerEnabled.Checked;
			timing.TimingType = checkRepeat.Checked ? TimingTypeEnum.Repeat : TimingTypeEnum.OnceOnly;
			timing.Period = (int)nudPeriod.Value;
			// With no unit selected (-1), the unit is stored as Minute. Period and unit are stored
			// even for a one-time timing.
			timing.PeriodUnit = UNITS[Math.Max(0, comboPeriodUnit.SelectedIndex)];
		}
	}
}
