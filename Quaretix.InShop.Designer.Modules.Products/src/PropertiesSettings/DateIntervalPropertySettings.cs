/*
 * Edits one product's date-interval property inside a products codebook editor, letting the
 * product either inherit the property's default interval or keep its own bounds. CodebookEdit must
 * be assigned before ShowData or any user input, since UpdateGUI, showData, ShowData and
 * AcceptData all read codebookEdit. ShowData fills the controls and takes an undo snapshot. User
 * edits go from the radio and picker handlers into AcceptData, which writes DB_DateFrom and
 * DB_DateTo and raises OnDataChanged. The reset button copies the snapshot back through ResetData,
 * and the shared eventsDisabled flag keeps programmatic display from being written back as an
 * edit.
 */
namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.GUI;
    using Quaretix.InShop.Designer.GUI.Components;

    /// <summary>
    /// Settings panel for a date-interval product property. The product either inherits the
    /// property's default interval or keeps its own. DateTime.MinValue in DB_DateFrom or DB_DateTo
    /// marks inheritance.
    /// </summary>
    public class DateIntervalPropertySettings : UserControl, IProductPropertyInterface
    {
        private Button btnReset;
        private ProductsCodebookEdit codebookEdit;
        private CheckBox cbUseDefault;
        private IContainer components = null;
        private DateTimePicker dtpDateFrom;
        private DateTimePicker dtpDateTo;
        private DateTimePicker dtpDefDateFrom;
        private DateTimePicker dtpDefDateTo;
        /// <summary>
        /// True only while showData runs. Both change handlers test it and skip AcceptData, so
        /// filling the controls does not mark the property as edited.
        /// </summary>
        private bool eventsDisabled = false;
        private Label lblDateFrom;
        private Label lblDateTo;
        private Label lblDefDateFrom;
        private Label lblDefDateTo;
        /// <summary>
        /// Backing delegate for OnDataChanged. It is null while nobody subscribes, which is why
        /// every raise checks it first.
        /// </summary>
        private EventHandler OnDataChangedHandler;
        /// <summary>
        /// Undo snapshot set by ShowData. It is null for an inserted property, which turns
        /// ResetData into a no-op and keeps AcceptData from enabling the reset button.
        /// </summary>
        private Quaretix.InShop.BusinessLayer.ProductPropertyRefinement originalObject;
        private RadioButton rbUseDefault;
        private RadioButton rbUseOwn;
        private UnderlineLabel ulPropertyName;

        /// <summary>
        /// Add and remove swap the delegate with compare-and-exchange and retry until no other
        /// thread replaced it in between, so concurrent subscriptions are not lost.
        /// </summary>
        public event EventHandler OnDataChanged
        {
            add
            {
                EventHandler handler;
                EventHandler onDataChangedHandler = this.OnDataChangedHandler;
                do
                {
                    handler = onDataChangedHandler;
                    EventHandler newHandler = (EventHandler) Delegate.Combine(handler, value);
                    // CompareExchange stores newHandler only if the field still equals handler,
                    // and it returns the field's previous value. If another thread changed the
                    // field meanwhile, the returned delegate differs from handler, so the loop
                    // recombines from it and tries again.
                    onDataChangedHandler = Interlocked.CompareExchange<EventHandler>(ref this.OnDataChangedHandler, newHandler, handler);
                }
                while (onDataChangedHandler != handler);
            }
            remove
            {
                EventHandler handler;
                EventHandler onDataChangedHandler = this.OnDataChangedHandler;
                do
                {
                    handler = onDataChangedHandler;
                    // Delegate.Remove returns null once the last subscriber is gone, so the field
                    // returns to null and raises are skipped.
                    EventHandler newHandler = (EventHandler) Delegate.Remove(handler, value);
                    onDataChangedHandler = Interlocked.CompareExchange<EventHandler>(ref this.OnDataChangedHandler, newHandler, handler);
                }
                while (onDataChangedHandler != handler);
            }
        }

        public DateIntervalPropertySettings()
        {
            // Only the design-time layout and captions are built here. Localized text arrives
            // later, when CodebookEdit is set.
            this.InitializeComponent();
        }

        /// <summary>
        /// Needs codebookEdit, so it runs from the CodebookEdit setter rather than the constructor.
        /// </summary>
        private void UpdateGUI()
        {
            // Captions are looked up by numeric id. Both From labels share one id, both To labels
            // share another, and one format id serves all four pickers.
            this.cbUseDefault.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x307);
            this.lblDateFrom.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x334);
            this.lblDateTo.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x335);
            this.lblDefDateFrom.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x334);
            this.lblDefDateTo.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x335);
            this.dtpDateFrom.CustomFormat = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x337);
            this.dtpDateTo.CustomFormat = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x337);
            this.dtpDefDateFrom.CustomFormat = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x337);
            this.dtpDefDateTo.CustomFormat = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x337);
            // LocalizeControl runs last over the whole panel, after the explicit assignments
            // above.
            this.codebookEdit.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            this.ResetData();
        }

        private void btnReset_EnabledChanged(object sender, EventArgs e)
        {
            // The flat button has no border, so the icon is the only sign of its state: the normal
            // undo image when enabled and the grey one otherwise.
            if (this.btnReset.Enabled)
            {
                this.btnReset.Image = Properties.Resources.Undo_16x16;
            }
            else
            {
                this.btnReset.Image = Properties.Resources.Undo_grey_16x16;
            }
        }

        /// <summary>
        /// Shared by both radio buttons and the hidden checkbox. A radio switch raises this for
        /// both buttons; each pass reads rbUseDefault. showData then reloads the pickers, so
        /// choosing the default shows the effective dates.
        /// </summary>
        private void cbUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.eventsDisabled)
            {
                // The order matters. AcceptData first records the choice, including MinValue for
                // the default, and showData then reads it back. In the reverse order the pickers
                // would show the previous state.
                this.AcceptData();
                this.showData();
            }
        }

        /// <summary>
        /// Also wired to dtpDateFrom. Editing either date implies the product's own interval, so
        /// rbUseOwn is checked first, which can re-enter the radio handler.
        /// </summary>
        private void dtpDateTo_ValueChanged(object sender, EventArgs e)
        {
            if (!this.eventsDisabled)
            {
                // If rbUseOwn was unchecked, this assignment raises cbUseDefault_CheckedChanged,
                // which already runs AcceptData and showData. The call below then runs AcceptData
                // a second time with the same picker values.
                this.rbUseOwn.Checked = true;
                this.AcceptData();
            }
        }

        public void Focus()
        {
            // Focus goes to the start-date picker rather than to the panel itself.
            this.dtpDateFrom.Focus();
        }

        /// <summary>
        /// Takes the undo snapshot. Unless the saved state is valid, originalObject is reloaded by
        /// primary key so ResetData can restore it.
        /// </summary>
        public void ShowData()
        {
            this.showData();
            // showData writes nothing to the property because eventsDisabled blocks AcceptData, so
            // both save-state reads see the state from before display.
            if (this.codebookEdit.ActualObjectProperty.GetTotalSaveState() != EnumSaveState.INSERTED)
            {
                // The snapshot is a new object built from the primary key, separate from
                // ActualObjectProperty, so later edits to the live property do not change it.
                this.originalObject = new ProductPropertyRefinement(this.codebookEdit.Infrastructure.BusinessCore, this.codebookEdit.ActualObjectProperty.PrimaryKey);
            }
            else
            {
                this.originalObject = null;
            }
            // Undo is offered only when the state is IsChanged.
            this.btnReset.Enabled = this.codebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when one exists, then lets the base control dispose
            // its child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The default pickers sit above the own pickers. They are disabled, greyed and have no
        /// handlers, so they only display Property.DateFrom and DateTo. Both radio buttons and the
        /// hidden checkbox share one CheckedChanged handler, and both own pickers share one
        /// ValueChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.ulPropertyName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.cbUseDefault = new System.Windows.Forms.CheckBox();
            this.dtpDateTo = new System.Windows.Forms.DateTimePicker();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.dtpDateFrom = new System.Windows.Forms.DateTimePicker();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.rbUseOwn = new System.Windows.Forms.RadioButton();
            this.rbUseDefault = new System.Windows.Forms.RadioButton();
            this.dtpDefDateTo = new System.Windows.Forms.DateTimePicker();
            this.lblDefDateTo = new System.Windows.Forms.Label();
            this.dtpDefDateFrom = new System.Windows.Forms.DateTimePicker();
            this.lblDefDateFrom = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ulPropertyName
            // 
            this.ulPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPropertyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPropertyName.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulPropertyName.GradientHeight = 1;
            this.ulPropertyName.GradientLength = 80;
            this.ulPropertyName.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPropertyName.LineStartLeft = 0;
            this.ulPropertyName.LineStartTop = 14;
            this.ulPropertyName.Location = new System.Drawing.Point(9, 9);
            this.ulPropertyName.Name = "ulPropertyName";
            this.ulPropertyName.Size = new System.Drawing.Size(396, 15);
            this.ulPropertyName.TabIndex = 0x13;
            this.ulPropertyName.Text = "Prop name";
            // 
            // cbUseDefault
            // 
            this.cbUseDefault.AutoSize = true;
            this.cbUseDefault.Location = new System.Drawing.Point(15, 33);
            this.cbUseDefault.Name = "cbUseDefault";
            this.cbUseDefault.Size = new System.Drawing.Size(137, 17);
            this.cbUseDefault.TabIndex = 0x12;
            this.cbUseDefault.Text = "Použít výchozí hodnotu";
            this.cbUseDefault.UseVisualStyleBackColor = true;
            this.cbUseDefault.Visible = false;
            this.cbUseDefault.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // dtpDateTo
            // 
            this.dtpDateTo.CustomFormat = "d. MMMM yyyy, HH:mm:ss";
            this.dtpDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDateTo.Location = new System.Drawing.Point(224, 149);
            this.dtpDateTo.Name = "dtpDateTo";
            this.dtpDateTo.Size = new System.Drawing.Size(186, 21);
            this.dtpDateTo.TabIndex = 0x17;
            this.dtpDateTo.ValueChanged += new System.EventHandler(this.dtpDateTo_ValueChanged);
            // 
            // lblDateTo
            // 
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Location = new System.Drawing.Point(224, 133);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(109, 13);
            this.lblDateTo.TabIndex = 0x16;
            this.lblDateTo.Text = "Max hodnota datumu";
            // 
            // dtpDateFrom
            // 
            this.dtpDateFrom.CustomFormat = "d. MMMM yyyy, HH:mm:ss";
            this.dtpDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDateFrom.Location = new System.Drawing.Point(32, 149);
            this.dtpDateFrom.Name = "dtpDateFrom";
            this.dtpDateFrom.Size = new System.Drawing.Size(186, 21);
            this.dtpDateFrom.TabIndex = 0x15;
            this.dtpDateFrom.ValueChanged += new System.EventHandler(this.dtpDateTo_ValueChanged);
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.AutoSize = true;
            this.lblDateFrom.Location = new System.Drawing.Point(32, 133);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(105, 13);
            this.lblDateFrom.TabIndex = 20;
            this.lblDateFrom.Text = "Min hodnota datumu";
            // 
            // rbUseOwn
            // 
            this.rbUseOwn.AutoSize = true;
            this.rbUseOwn.Location = new System.Drawing.Point(15, 111);
            this.rbUseOwn.Name = "rbUseOwn";
            this.rbUseOwn.Size = new System.Drawing.Size(95, 17);
            this.rbUseOwn.TabIndex = 0x1a;
            this.rbUseOwn.TabStop = true;
            this.rbUseOwn.Text = "zde vybranou:";
            this.rbUseOwn.UseVisualStyleBackColor = true;
            this.rbUseOwn.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // rbUseDefault
            // 
            this.rbUseDefault.AutoSize = true;
            this.rbUseDefault.Location = new System.Drawing.Point(15, 33);
            this.rbUseDefault.Name = "rbUseDefault";
            this.rbUseDefault.Size = new System.Drawing.Size(97, 17);
            this.rbUseDefault.TabIndex = 0x19;
            this.rbUseDefault.TabStop = true;
            this.rbUseDefault.Text = "pouzit vychozi:";
            this.rbUseDefault.UseVisualStyleBackColor = true;
            this.rbUseDefault.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // dtpDefDateTo
            // 
            this.dtpDefDateTo.CalendarForeColor = System.Drawing.SystemColors.GrayText;
            this.dtpDefDateTo.CalendarMonthBackground = System.Drawing.SystemColors.ButtonFace;
            this.dtpDefDateTo.CustomFormat = "d. MMMM yyyy, HH:mm:ss";
            this.dtpDefDateTo.Enabled = false;
            this.dtpDefDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDefDateTo.Location = new System.Drawing.Point(224, 71);
            this.dtpDefDateTo.Name = "dtpDefDateTo";
            this.dtpDefDateTo.Size = new System.Drawing.Size(186, 21);
            this.dtpDefDateTo.TabIndex = 30;
            // 
            // lblDefDateTo
            // 
            this.lblDefDateTo.AutoSize = true;
            this.lblDefDateTo.Location = new System.Drawing.Point(224, 55);
            this.lblDefDateTo.Name = "lblDefDateTo";
            this.lblDefDateTo.Size = new System.Drawing.Size(109, 13);
            this.lblDefDateTo.TabIndex = 0x1d;
            this.lblDefDateTo.Text = "Max hodnota datumu";
            // 
            // dtpDefDateFrom
            // 
            this.dtpDefDateFrom.CalendarForeColor = System.Drawing.SystemColors.GrayText;
            this.dtpDefDateFrom.CalendarMonthBackground = System.Drawing.SystemColors.ButtonFace;
            this.dtpDefDateFrom.CustomFormat = "d. MMMM yyyy, HH:mm:ss";
            this.dtpDefDateFrom.Enabled = false;
            this.dtpDefDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDefDateFrom.Location = new System.Drawing.Point(32, 71);
            this.dtpDefDateFrom.Name = "dtpDefDateFrom";
            this.dtpDefDateFrom.Size = new System.Drawing.Size(186, 21);
            this.dtpDefDateFrom.TabIndex = 0x1c;
            // 
            // lblDefDateFrom
            // 
            this.lblDefDateFrom.AutoSize = true;
            this.lblDefDateFrom.Location = new System.Drawing.Point(32, 55);
            this.lblDefDateFrom.Name = "lblDefDateFrom";
            this.lblDefDateFrom.Size = new System.Drawing.Size(105, 13);
            this.lblDefDateFrom.TabIndex = 0x1b;
            this.lblDefDateFrom.Text = "Min hodnota datumu";
            // 
            // btnReset
            // 
            this.btnReset.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Image = Quaretix.InShop.Designer.Modules.Properties.Resources.Undo_16x16;
            this.btnReset.Location = new System.Drawing.Point(0x184, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(0x12, 0x12);
            this.btnReset.TabIndex = 0x1f;
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.EnabledChanged += new System.EventHandler(this.btnReset_EnabledChanged);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // DateIntervalPropertySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.dtpDefDateTo);
            this.Controls.Add(this.lblDefDateTo);
            this.Controls.Add(this.dtpDefDateFrom);
            this.Controls.Add(this.lblDefDateFrom);
            this.Controls.Add(this.rbUseOwn);
            this.Controls.Add(this.rbUseDefault);
            this.Controls.Add(this.dtpDateTo);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.dtpDateFrom);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.ulPropertyName);
            this.Controls.Add(this.cbUseDefault);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "DateIntervalPropertySettings";
            this.Size = new System.Drawing.Size(0x1a2, 0xf1);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Does nothing without a snapshot. Otherwise it copies the snapshot back, redisplays it
        /// and notifies listeners as an edit would.
        /// </summary>
        private void ResetData()
        {
            if (this.originalObject != null)
            {
                // CopyTo overwrites the live property from the snapshot. showData then refreshes
                // the controls without triggering AcceptData, and the button state is recomputed
                // the same way as in ShowData.
                this.originalObject.CopyTo(this.codebookEdit.ActualObjectProperty);
                this.showData();
                this.btnReset.Enabled = this.codebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
                if (this.OnDataChangedHandler != null)
                {
                    this.OnDataChangedHandler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Only displays values. eventsDisabled keeps the events these assignments raise from
        /// calling AcceptData, and the finally block clears it even if an assignment throws.
        /// </summary>
        public void showData()
        {
            // Set before the first assignment, because setting the radio buttons or the own
            // pickers raises handlers that would otherwise call AcceptData.
            this.eventsDisabled = true;
            try
            {
                this.ulPropertyName.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(0x32d);
                // The default pickers show the property's default interval in both branches below.
                this.dtpDefDateFrom.Value = this.codebookEdit.ActualObjectProperty.Property.DateFrom;
                this.dtpDefDateTo.Value = this.codebookEdit.ActualObjectProperty.Property.DateTo;
                if (this.codebookEdit.ActualObjectProperty != null)
                {
                    // Either bound at MinValue counts as inheriting. The pickers then show the
                    // effective interval from DateFrom and DateTo.
                    if ((this.codebookEdit.ActualObjectProperty.DB_DateFrom == DateTime.MinValue) || (this.codebookEdit.ActualObjectProperty.DB_DateTo == DateTime.MinValue))
                    {
                        this.cbUseDefault.Checked = true;
                        this.rbUseDefault.Checked = true;
                        this.dtpDateFrom.Enabled = this.dtpDateTo.Enabled = true;
                        this.dtpDateFrom.Value = this.codebookEdit.ActualObjectProperty.DateFrom;
                        this.dtpDateTo.Value = this.codebookEdit.ActualObjectProperty.DateTo;
                    }
                    else
                    {
                        this.cbUseDefault.Checked = false;
                        this.rbUseOwn.Checked = true;
                        this.dtpDateFrom.Enabled = this.dtpDateTo.Enabled = true;
                        // Own interval: both stored bounds hold real dates and are shown
                        // unchanged.
                        this.dtpDateFrom.Value = this.codebookEdit.ActualObjectProperty.DB_DateFrom;
                        this.dtpDateTo.Value = this.codebookEdit.ActualObjectProperty.DB_DateTo;
                    }
                }
            }
            finally
            {
                this.eventsDisabled = false;
            }
        }

        /// <summary>
        /// Writes the current selection back to the property and always raises OnDataChanged.
        /// </summary>
        private void AcceptData()
        {
            // Only rbUseDefault decides the mode here. The hidden checkbox is not read.
            if (this.rbUseDefault.Checked)
            {
                // Both bounds are set to MinValue, the inheritance marker that showData tests for.
                this.codebookEdit.ActualObjectProperty.DB_DateFrom = DateTime.MinValue;
                this.codebookEdit.ActualObjectProperty.DB_DateTo = DateTime.MinValue;
            }
            else
            {
                // Keeps the product's own interval non-empty. An end at or before the start moves
                // to one minute after it, e.g. start 10:00 and end 09:30 gives 10:01. Setting
                // dtpDateTo re-raises its ValueChanged, which calls AcceptData again with the
                // corrected value.
                if (this.dtpDateTo.Value <= this.dtpDateFrom.Value)
                {
                    this.dtpDateTo.Value = this.dtpDateFrom.Value.AddMinutes(1.0);
                }
                // These lines run after the nested AcceptData call has returned, so they write the
                // corrected values a second time.
                this.codebookEdit.ActualObjectProperty.DB_DateFrom = this.dtpDateFrom.Value;
                this.codebookEdit.ActualObjectProperty.DB_DateTo = this.dtpDateTo.Value;
            }
            // Enabled whenever a snapshot exists, even if the edit matches it.
            this.btnReset.Enabled = this.originalObject != null;
            // Raised on every call, so a single date correction can notify listeners twice.
            if (this.OnDataChangedHandler != null)
            {
                this.OnDataChangedHandler(this, EventArgs.Empty);
            }
        }

        public ProductsCodebookEdit CodebookEdit
        {
            get
            {
                return this.codebookEdit;
            }
            set
            {
                // Every setter call relocalizes all captions.
                this.codebookEdit = value;
                this.UpdateGUI();
            }
        }

        public EnumPropertyType PropertyType
        {
            get
            {
                // A constant that tells callers which property type this panel edits. It does not
                // depend on codebookEdit.
                return EnumPropertyType.DATETIMEINTERVAL;
            }
        }
    }
}
