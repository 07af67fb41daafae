/*
 * Provides a settings panel for product discussions that edits a forum object and three tags held
 * in a tag group set. UpdateGuiData loads the tag groups named by the forum, fills the controls
 * through loadValues and rebuilds the texts tab around a TextGroupControl. UpdateGui puts
 * localized captions on the controls and refills the email format list, which must already hold
 * its items when loadValues sets an index, since WinForms throws for a SelectedIndex past the item
 * count. While disableEvents is false, each change handler writes the new control state into a tag
 * or the forum and calls DataChanged. Save persists the forum and then the tag groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules.Discussions;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    /// <summary>
    /// Settings panel for product discussions. Edits go straight into the forum object and its tag
    /// groups and flag the designer as changed; Save persists both.
    /// </summary>
    public class DiscControl : UserControl
    {
        /// <summary>
        /// Stored and returned only through EnabledTextID.
        /// </summary>
        private int _EnabledTextID = 3136;
        /// <summary>
        /// The forum whose reply rights and profile list the handlers edit. When it is null,
        /// UpdateGuiData hides the whole control.
        /// </summary>
        private Forum _Forum;
        /// <summary>
        /// Read only by UpdateGui, which shows or hides the reply group from it.
        /// </summary>
        private bool _ReplyGroupEnabled = true;
        /// <summary>
        /// Names of tags looked up in tagGroups on every edit. Changing them through the properties
        /// redirects later reads and writes.
        /// </summary>
        private string _TagEmail = "DiscussionEmailReport";
        private string _TagInputFields = "ObligedEntriesForDiscussion";
        private string _TagRights = "Disc_Settings";
        /// <summary>
        /// Passed unchanged to the TextGroupControl on the texts tab. An empty or null value leaves
        /// that tab untouched.
        /// </summary>
        private string _TextGroupID = "Discussions_Texts,Disc_MailReplyGroup,Disc_MailReportGroup,";
        /// <summary>
        /// True only while loadValues runs. Every handler checks it before writing, so controls
        /// filled from stored values do not echo back into the tags or forum.
        /// </summary>
        private bool disableEvents = false;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pDiscSettings;
        private System.Windows.Forms.GroupBox gbDiscEmail;
        private GUI.Components.AVLabeledEdit leDiscSenderEmail;
        private GUI.Components.AVLabeledEdit leDiscAdminEmail;
        private GUI.Components.AVLabeledEdit leDiscRecEmail;
        private System.Windows.Forms.CheckBox chbDiscSendEnabled;
        private System.Windows.Forms.GroupBox gbDiscCheck;
        private System.Windows.Forms.CheckBox chbDiscField2;
        private System.Windows.Forms.CheckBox chbDiscField1;
        private System.Windows.Forms.CheckBox chbDiscValidWW;
        private System.Windows.Forms.CheckBox chbDiscWWW;
        private System.Windows.Forms.CheckBox chbDiscValidEmail;
        private System.Windows.Forms.CheckBox chbDiscEmail;
        private System.Windows.Forms.CheckBox chbDiscBody;
        private System.Windows.Forms.CheckBox chbDiscSubject;
        private System.Windows.Forms.CheckBox chbDiscName;
        private System.Windows.Forms.CheckBox chbDiscCaptcha;
        private System.Windows.Forms.GroupBox gbDiscShowType;
        private System.Windows.Forms.RadioButton rbDiscWriteLogin;
        private System.Windows.Forms.RadioButton rbDiscShowLogin;
        private System.Windows.Forms.RadioButton rbDiscShowAll;
        private System.Windows.Forms.GroupBox gbDiscReply;
        private System.Windows.Forms.RadioButton rbDiscReplyAdmin;
        private System.Windows.Forms.RadioButton rbDiscReplyAll;
        private System.Windows.Forms.CheckBox chbDiscEnabled;
        private System.Windows.Forms.Label lFormatEmail;
        private System.Windows.Forms.ComboBox cbDiscEmailFormat;
        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tpConfiguration;
        private System.Windows.Forms.TabPage tpTexts;
        /// <summary>
        /// Loaded by UpdateGuiData from the forum's TagGroups name. Every handler looks its tags up
        /// here, and Save writes it back when it is not null.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagGroups tagGroups = null;

        /// <summary>
        /// Signature for SaveTextEvent, which carries the sender received from the inner text
        /// control.
        /// </summary>
        public delegate void SaveTextEventHandler(object sender);

        /// <summary>
        /// Raised by textGroupControl_SaveTextEvent only after this panel has saved its own forum
        /// and tags.
        /// </summary>
        public event SaveTextEventHandler SaveTextEvent;

        /// <summary>
        /// Only builds the controls. The control holds no data until Forum is set and UpdateGuiData
        /// runs.
        /// </summary>
        public DiscControl()
        {
            this.InitializeComponent();
        }

        private void cbDiscEmailFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagEmail);
                // Indexes must match the item order added in UpdateGui and the reverse mapping in
                // loadValues: 0 is html, 1 is text and 2 is alternateview. Any other index, such
                // as -1 after the items are cleared, writes nothing but still marks data changed.
                switch (this.cbDiscEmailFormat.SelectedIndex)
                {
                    case 0:
                        tag.SetTagValue("MailFormat", "html");
                        break;

                    case 1:
                        tag.SetTagValue("MailFormat", "text");
                        break;

                    case 2:
                        tag.SetTagValue("MailFormat", "alternateview");
                        break;
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Checkbox handlers share one pattern: look up the named tag, store the checkbox state
        /// under one key, then flag the change. A missing tag skips the write but still flags the
        /// designer as changed.
        /// </summary>
        private void chbDiscBody_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("Body", this.chbDiscBody.Checked);
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Unlike the other checkbox handlers, captcha is stored in the rights tag rather than the
        /// input-fields tag, beside AccessType.
        /// </summary>
        private void chbDiscCaptcha_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagRights);
                if (tag != null)
                {
                    tag.SetTagValue("CaptchaEnabled", this.chbDiscCaptcha.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscEmail_CheckedChanged(object sender, EventArgs e)
        {
            // Email validation can only be toggled while email is required. This runs outside the
            // guard, so it also holds when values are loaded.
            this.chbDiscValidEmail.Enabled = this.chbDiscEmail.Checked;
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("Email", this.chbDiscEmail.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // This runs before the disableEvents check, so the tabs follow the checkbox during
            // loadValues too. Only the forum's profile list below is left alone while loading.
            this.tcSettings.Enabled = this.chbDiscEnabled.Checked;
            if (!this.disableEvents)
            {
                int profileIndex;
                // The profile list is changed only for the active profile. Enabling adds it only
                // if it is not already defined, and disabling removes only its own entry. A
                // negative index from FindForProfile removes nothing.
                if (this.chbDiscEnabled.Checked && !this._Forum.ForumInProfileCollection.ForumIsDefinedForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey))
                {
                    // Only the active profile is added. The forum's other profiles are not
                    // touched.
                    this._Forum.AddProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile);
                }
                else if (!this.chbDiscEnabled.Checked && this._Forum.ForumInProfileCollection.ForumIsDefinedForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey))
                {
                    // The index is looked up again because Remove takes a position rather than a
                    // key.
                    profileIndex = this._Forum.ForumInProfileCollection.FindForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
                    if (profileIndex >= 0)
                    {
                        this._Forum.ForumInProfileCollection.Remove(profileIndex);
                    }
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Stores the checkbox under Field1Enabled in the input-fields tag. Field2 below uses
        /// Field2Enabled in the same way.
        /// </summary>
        private void chbDiscField1_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("Field1Enabled", this.chbDiscField1.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscField2_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("Field2Enabled", this.chbDiscField2.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscName_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("Name", this.chbDiscName.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscSendEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The recipient address is editable only while notifications are on. This follows the
            // checkbox during loading as well.
            this.leDiscRecEmail.Enabled = this.chbDiscSendEnabled.Checked;
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagEmail);
                if (tag != null)
                {
                    // The checkbox's state becomes SendReportsToAdmin in the email tag. loadValues
                    // reads it back from the same key.
                    tag.SetTagValue("SendReportsToAdmin", this.chbDiscSendEnabled.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscSubject_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("Subject", this.chbDiscSubject.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscValidEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("ValidEmail", this.chbDiscValidEmail.Checked);
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Stored under ValidWWW. This box is enabled only while chbDiscWWW is checked, but a value
        /// loaded for it is kept either way.
        /// </summary>
        private void chbDiscValidWW_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("ValidWWW", this.chbDiscValidWW.Checked);
                }
                this.DataChanged();
            }
        }

        private void chbDiscWWW_CheckedChanged(object sender, EventArgs e)
        {
            // URL validation can only be toggled while a web address is required. It also holds
            // during loading.
            this.chbDiscValidWW.Enabled = this.chbDiscWWW.Checked;
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag != null)
                {
                    tag.SetTagValue("WWW", this.chbDiscWWW.Checked);
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Every edit only flags the designer instance as changed. Persisting happens in Save.
        /// </summary>
        public void DataChanged()
        {
            InstanceInfo.Instance.DataChanged();
        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree and wires every change handler. Both reply radio buttons share
        /// rbDiscReplyAll_CheckedChanged, and all three access radio buttons share
        /// rbDiscShowAll_CheckedChanged. The tabs and the recipient field start disabled until the
        /// matching checkboxes are checked. The captions set here are replaced by UpdateGui.
        /// </summary>
        private void InitializeComponent()
        {
            this.pDiscSettings = new System.Windows.Forms.Panel();
            this.gbDiscEmail = new System.Windows.Forms.GroupBox();
            this.cbDiscEmailFormat = new System.Windows.Forms.ComboBox();
            this.lFormatEmail = new System.Windows.Forms.Label();
            this.leDiscSenderEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDiscAdminEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDiscRecEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.chbDiscSendEnabled = new System.Windows.Forms.CheckBox();
            this.gbDiscCheck = new System.Windows.Forms.GroupBox();
            this.chbDiscField2 = new System.Windows.Forms.CheckBox();
            this.chbDiscField1 = new System.Windows.Forms.CheckBox();
            this.chbDiscValidWW = new System.Windows.Forms.CheckBox();
            this.chbDiscWWW = new System.Windows.Forms.CheckBox();
            this.chbDiscValidEmail = new System.Windows.Forms.CheckBox();
            this.chbDiscEmail = new System.Windows.Forms.CheckBox();
            this.chbDiscBody = new System.Windows.Forms.CheckBox();
            this.chbDiscSubject = new System.Windows.Forms.CheckBox();
            this.chbDiscName = new System.Windows.Forms.CheckBox();
            this.chbDiscCaptcha = new System.Windows.Forms.CheckBox();
            this.gbDiscReply = new System.Windows.Forms.GroupBox();
            this.rbDiscReplyAdmin = new System.Windows.Forms.RadioButton();
            this.rbDiscReplyAll = new System.Windows.Forms.RadioButton();
            this.gbDiscShowType = new System.Windows.Forms.GroupBox();
            this.rbDiscWriteLogin = new System.Windows.Forms.RadioButton();
            this.rbDiscShowLogin = new System.Windows.Forms.RadioButton();
            this.rbDiscShowAll = new System.Windows.Forms.RadioButton();
            this.chbDiscEnabled = new System.Windows.Forms.CheckBox();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tpConfiguration = new System.Windows.Forms.TabPage();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.pDiscSettings.SuspendLayout();
            this.gbDiscEmail.SuspendLayout();
            this.gbDiscCheck.SuspendLayout();
            this.gbDiscReply.SuspendLayout();
            this.gbDiscShowType.SuspendLayout();
            this.tcSettings.SuspendLayout();
            this.tpConfiguration.SuspendLayout();
            base.SuspendLayout();
            this.pDiscSettings.AutoScroll = true;
            this.pDiscSettings.Controls.Add(this.gbDiscEmail);
            this.pDiscSettings.Controls.Add(this.gbDiscCheck);
            this.pDiscSettings.Controls.Add(this.gbDiscReply);
            this.pDiscSettings.Controls.Add(this.gbDiscShowType);
            this.pDiscSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pDiscSettings.Location = new System.Drawing.Point(3, 3);
            this.pDiscSettings.Name = "pDiscSettings";
            this.pDiscSettings.Size = new System.Drawing.Size(678, 364);
            this.pDiscSettings.TabIndex = 3;
            this.gbDiscEmail.Controls.Add(this.cbDiscEmailFormat);
            this.gbDiscEmail.Controls.Add(this.lFormatEmail);
            this.gbDiscEmail.Controls.Add(this.leDiscSenderEmail);
            this.gbDiscEmail.Controls.Add(this.leDiscAdminEmail);
            this.gbDiscEmail.Controls.Add(this.leDiscRecEmail);
            this.gbDiscEmail.Controls.Add(this.chbDiscSendEnabled);
            this.gbDiscEmail.Location = new System.Drawing.Point(12, 104);
            this.gbDiscEmail.Name = "gbDiscEmail";
            this.gbDiscEmail.Size = new System.Drawing.Size(0x180, 0xa9);
            this.gbDiscEmail.TabIndex = 4;
            this.gbDiscEmail.TabStop = false;
            this.gbDiscEmail.Text = "Emailová komunikace";
            this.cbDiscEmailFormat.FormattingEnabled = true;
            this.cbDiscEmailFormat.Location = new System.Drawing.Point(0x9c, 0x8d);
            this.cbDiscEmailFormat.Name = "cbDiscEmailFormat";
            this.cbDiscEmailFormat.Size = new System.Drawing.Size(0x79, 0x15);
            this.cbDiscEmailFormat.TabIndex = 4;
            this.cbDiscEmailFormat.SelectedIndexChanged += new System.EventHandler(this.cbDiscEmailFormat_SelectedIndexChanged);
            this.lFormatEmail.AutoSize = true;
            this.lFormatEmail.Location = new System.Drawing.Point(8, 0x90);
            this.lFormatEmail.Name = "lFormatEmail";
            this.lFormatEmail.Size = new System.Drawing.Size(0x85, 13);
            this.lFormatEmail.TabIndex = 0x15;
            this.lFormatEmail.Text = "Formát odesílaných emailů";
            this.leDiscSenderEmail.AcceptsReturn = true;
            this.leDiscSenderEmail.AcceptsTab = true;
            this.leDiscSenderEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.leDiscSenderEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDiscSenderEmail.LabelSpacing = 8;
            this.leDiscSenderEmail.LabelText = "Emaily odesílat z adresy";
            this.leDiscSenderEmail.Location = new System.Drawing.Point(0x7c, 0x71);
            this.leDiscSenderEmail.Name = "leDiscSenderEmail";
            this.leDiscSenderEmail.Size = new System.Drawing.Size(0xef, 20);
            this.leDiscSenderEmail.TabIndex = 3;
            this.leDiscSenderEmail.TextChanged += new System.EventHandler(this.leDiscSenderEmail_TextChanged);
            this.leDiscAdminEmail.AcceptsReturn = true;
            this.leDiscAdminEmail.AcceptsTab = true;
            this.leDiscAdminEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.leDiscAdminEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDiscAdminEmail.LabelSpacing = 8;
            this.leDiscAdminEmail.LabelText = "Email administrátora";
            this.leDiscAdminEmail.Location = new System.Drawing.Point(0x7c, 0x57);
            this.leDiscAdminEmail.Name = "leDiscAdminEmail";
            this.leDiscAdminEmail.Size = new System.Drawing.Size(0xef, 20);
            this.leDiscAdminEmail.TabIndex = 2;
            this.leDiscAdminEmail.TextChanged += new System.EventHandler(this.leDiscAdminEmail_TextChanged);
            this.leDiscRecEmail.AcceptsReturn = true;
            this.leDiscRecEmail.AcceptsTab = true;
            this.leDiscRecEmail.Enabled = false;
            this.leDiscRecEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.leDiscRecEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDiscRecEmail.LabelSpacing = 8;
            this.leDiscRecEmail.LabelText = "Na adresu";
            this.leDiscRecEmail.Location = new System.Drawing.Point(0x7c, 0x2a);
            this.leDiscRecEmail.Name = "leDiscRecEmail";
            this.leDiscRecEmail.Size = new System.Drawing.Size(0xef, 20);
            this.leDiscRecEmail.TabIndex = 1;
            this.leDiscRecEmail.TextChanged += new System.EventHandler(this.leDiscRecEmail_TextChanged);
            this.chbDiscSendEnabled.AutoSize = true;
            this.chbDiscSendEnabled.Location = new System.Drawing.Point(6, 0x13);
            this.chbDiscSendEnabled.Name = "chbDiscSendEnabled";
            this.chbDiscSendEnabled.Size = new System.Drawing.Size(0xd1, 0x11);
            this.chbDiscSendEnabled.TabIndex = 0;
            this.chbDiscSendEnabled.Text = "Posílat upozornění na nový příspěvek";
            this.chbDiscSendEnabled.UseVisualStyleBackColor = true;
            this.chbDiscSendEnabled.CheckedChanged += new System.EventHandler(this.chbDiscSendEnabled_CheckedChanged);
            this.gbDiscCheck.Controls.Add(this.chbDiscField2);
            this.gbDiscCheck.Controls.Add(this.chbDiscField1);
            this.gbDiscCheck.Controls.Add(this.chbDiscValidWW);
            this.gbDiscCheck.Controls.Add(this.chbDiscWWW);
            this.gbDiscCheck.Controls.Add(this.chbDiscValidEmail);
            this.gbDiscCheck.Controls.Add(this.chbDiscEmail);
            this.gbDiscCheck.Controls.Add(this.chbDiscBody);
            this.gbDiscCheck.Controls.Add(this.chbDiscSubject);
            this.gbDiscCheck.Controls.Add(this.chbDiscName);
            this.gbDiscCheck.Controls.Add(this.chbDiscCaptcha);
            this.gbDiscCheck.Location = new System.Drawing.Point(0x192, 8);
            this.gbDiscCheck.Name = "gbDiscCheck";
            this.gbDiscCheck.Size = new System.Drawing.Size(0x107, 0x157);
            this.gbDiscCheck.TabIndex = 5;
            this.gbDiscCheck.TabStop = false;
            this.gbDiscCheck.Text = "Kontrola vstupních údajů";
            this.chbDiscField2.AutoSize = true;
            this.chbDiscField2.Location = new System.Drawing.Point(20, 0xdb);
            this.chbDiscField2.Name = "chbDiscField2";
            this.chbDiscField2.Size = new System.Drawing.Size(0x92, 0x11);
            this.chbDiscField2.TabIndex = 13;
            this.chbDiscField2.Text = "Zobrazovat Další pole 2d";
            this.chbDiscField2.UseVisualStyleBackColor = true;
            this.chbDiscField2.CheckedChanged += new System.EventHandler(this.chbDiscField2_CheckedChanged);
            this.chbDiscField1.AutoSize = true;
            this.chbDiscField1.Location = new System.Drawing.Point(20, 0xc4);
            this.chbDiscField1.Name = "chbDiscField1";
            this.chbDiscField1.Size = new System.Drawing.Size(0x8d, 0x11);
            this.chbDiscField1.TabIndex = 9;
            this.chbDiscField1.Text = "Zobrazovat další pole 1 ";
            this.chbDiscField1.UseVisualStyleBackColor = true;
            this.chbDiscField1.CheckedChanged += new System.EventHandler(this.chbDiscField1_CheckedChanged);
            this.chbDiscValidWW.AutoSize = true;
            this.chbDiscValidWW.Location = new System.Drawing.Point(0x2e, 0xad);
            this.chbDiscValidWW.Name = "chbDiscValidWW";
            this.chbDiscValidWW.Size = new System.Drawing.Size(0x96, 0x11);
            this.chbDiscValidWW.TabIndex = 8;
            this.chbDiscValidWW.Text = "Kontrolovat validitu adresy";
            this.chbDiscValidWW.UseVisualStyleBackColor = true;
            this.chbDiscValidWW.CheckedChanged += new System.EventHandler(this.chbDiscValidWW_CheckedChanged);
            this.chbDiscWWW.AutoSize = true;
            this.chbDiscWWW.Location = new System.Drawing.Point(0x16, 150);
            this.chbDiscWWW.Name = "chbDiscWWW";
            this.chbDiscWWW.Size = new System.Drawing.Size(0x93, 0x11);
            this.chbDiscWWW.TabIndex = 7;
            this.chbDiscWWW.Text = "Vyžadovat WWW adresu";
            this.chbDiscWWW.UseVisualStyleBackColor = true;
            this.chbDiscWWW.CheckedChanged += new System.EventHandler(this.chbDiscWWW_CheckedChanged);
            this.chbDiscValidEmail.AutoSize = true;
            this.chbDiscValidEmail.Location = new System.Drawing.Point(0x2f, 0x83);
            this.chbDiscValidEmail.Name = "chbDiscValidEmail";
            this.chbDiscValidEmail.Size = new System.Drawing.Size(0x95, 0x11);
            this.chbDiscValidEmail.TabIndex = 6;
            this.chbDiscValidEmail.Text = "Kontrolovat validitu emailu";
            this.chbDiscValidEmail.UseVisualStyleBackColor = true;
            this.chbDiscValidEmail.CheckedChanged += new System.EventHandler(this.chbDiscValidEmail_CheckedChanged);
            this.chbDiscEmail.AutoSize = true;
            this.chbDiscEmail.Location = new System.Drawing.Point(0x16, 0x70);
            this.chbDiscEmail.Name = "chbDiscEmail";
            this.chbDiscEmail.Size = new System.Drawing.Size(0x67, 0x11);
            this.chbDiscEmail.TabIndex = 5;
            this.chbDiscEmail.Text = "Vyžadovat email";
            this.chbDiscEmail.UseVisualStyleBackColor = true;
            this.chbDiscEmail.CheckedChanged += new System.EventHandler(this.chbDiscEmail_CheckedChanged);
            this.chbDiscBody.AutoSize = true;
            this.chbDiscBody.Location = new System.Drawing.Point(0x16, 0x59);
            this.chbDiscBody.Name = "chbDiscBody";
            this.chbDiscBody.Size = new System.Drawing.Size(0x80, 0x11);
            this.chbDiscBody.TabIndex = 4;
            this.chbDiscBody.Tag = "v";
            this.chbDiscBody.Text = "Vyžadovat příspěvek";
            this.chbDiscBody.UseVisualStyleBackColor = true;
            this.chbDiscBody.CheckedChanged += new System.EventHandler(this.chbDiscBody_CheckedChanged);
            this.chbDiscSubject.AutoSize = true;
            this.chbDiscSubject.Location = new System.Drawing.Point(0x16, 0x42);
            this.chbDiscSubject.Name = "chbDiscSubject";
            this.chbDiscSubject.Size = new System.Drawing.Size(170, 0x11);
            this.chbDiscSubject.TabIndex = 3;
            this.chbDiscSubject.Text = "Vyžadovat předmět příspěvku";
            this.chbDiscSubject.UseVisualStyleBackColor = true;
            this.chbDiscSubject.CheckedChanged += new System.EventHandler(this.chbDiscSubject_CheckedChanged);
            this.chbDiscName.AutoSize = true;
            this.chbDiscName.Location = new System.Drawing.Point(0x16, 0x2b);
            this.chbDiscName.Name = "chbDiscName";
            this.chbDiscName.Size = new System.Drawing.Size(0xd9, 0x11);
            this.chbDiscName.TabIndex = 2;
            this.chbDiscName.Text = "Vyžadovat vyplněné jméno přihlášeného";
            this.chbDiscName.UseVisualStyleBackColor = true;
            this.chbDiscName.CheckedChanged += new System.EventHandler(this.chbDiscName_CheckedChanged);
            this.chbDiscCaptcha.AutoSize = true;
            this.chbDiscCaptcha.Location = new System.Drawing.Point(0x16, 20);
            this.chbDiscCaptcha.Name = "chbDiscCaptcha";
            this.chbDiscCaptcha.Size = new System.Drawing.Size(0xe0, 0x11);
            this.chbDiscCaptcha.TabIndex = 1;
            this.chbDiscCaptcha.Text = "Zapnout antispamovou kontrolu (captcha)";
            this.chbDiscCaptcha.UseVisualStyleBackColor = true;
            this.chbDiscCaptcha.CheckedChanged += new System.EventHandler(this.chbDiscCaptcha_CheckedChanged);
            this.gbDiscReply.Controls.Add(this.rbDiscReplyAdmin);
            this.gbDiscReply.Controls.Add(this.rbDiscReplyAll);
            this.gbDiscReply.Location = new System.Drawing.Point(12, 0x117);
            this.gbDiscReply.Name = "gbDiscReply";
            this.gbDiscReply.Size = new System.Drawing.Size(0x180, 0x48);
            this.gbDiscReply.TabIndex = 3;
            this.gbDiscReply.TabStop = false;
            this.gbDiscReply.Text = "Možnost odpovídat na diskuzní příspěvky";
            this.rbDiscReplyAdmin.AutoSize = true;
            this.rbDiscReplyAdmin.Location = new System.Drawing.Point(11, 0x2a);
            this.rbDiscReplyAdmin.Name = "rbDiscReplyAdmin";
            this.rbDiscReplyAdmin.Size = new System.Drawing.Size(0x68, 0x11);
            this.rbDiscReplyAdmin.TabIndex = 1;
            this.rbDiscReplyAdmin.TabStop = true;
            this.rbDiscReplyAdmin.Text = "Jen administrátor";
            this.rbDiscReplyAdmin.UseVisualStyleBackColor = true;
            this.rbDiscReplyAdmin.CheckedChanged += new System.EventHandler(this.rbDiscReplyAll_CheckedChanged);
            this.rbDiscReplyAll.AutoSize = true;
            this.rbDiscReplyAll.Location = new System.Drawing.Point(11, 0x13);
            this.rbDiscReplyAll.Name = "rbDiscReplyAll";
            this.rbDiscReplyAll.Size = new System.Drawing.Size(0x57, 0x11);
            this.rbDiscReplyAll.TabIndex = 0;
            this.rbDiscReplyAll.TabStop = true;
            this.rbDiscReplyAll.Text = "Bez omezení";
            this.rbDiscReplyAll.UseVisualStyleBackColor = true;
            this.rbDiscReplyAll.CheckedChanged += new System.EventHandler(this.rbDiscReplyAll_CheckedChanged);
            this.gbDiscShowType.Controls.Add(this.rbDiscWriteLogin);
            this.gbDiscShowType.Controls.Add(this.rbDiscShowLogin);
            this.gbDiscShowType.Controls.Add(this.rbDiscShowAll);
            this.gbDiscShowType.Location = new System.Drawing.Point(12, 8);
            this.gbDiscShowType.Name = "gbDiscShowType";
            this.gbDiscShowType.Size = new System.Drawing.Size(0x180, 90);
            this.gbDiscShowType.TabIndex = 2;
            this.gbDiscShowType.TabStop = false;
            this.gbDiscShowType.Text = "Zobrazení a psaní  příspěvků";
            this.rbDiscWriteLogin.AutoSize = true;
            this.rbDiscWriteLogin.Location = new System.Drawing.Point(11, 0x2a);
            this.rbDiscWriteLogin.Name = "rbDiscWriteLogin";
            this.rbDiscWriteLogin.Size = new System.Drawing.Size(0xd4, 0x11);
            this.rbDiscWriteLogin.TabIndex = 1;
            this.rbDiscWriteLogin.TabStop = true;
            this.rbDiscWriteLogin.Text = "Zobrazovat všem, psát až po přihlášení";
            this.rbDiscWriteLogin.UseVisualStyleBackColor = true;
            this.rbDiscWriteLogin.CheckedChanged += new System.EventHandler(this.rbDiscShowAll_CheckedChanged);
            this.rbDiscShowLogin.AutoSize = true;
            this.rbDiscShowLogin.Location = new System.Drawing.Point(11, 0x41);
            this.rbDiscShowLogin.Name = "rbDiscShowLogin";
            this.rbDiscShowLogin.Size = new System.Drawing.Size(0xa4, 0x11);
            this.rbDiscShowLogin.TabIndex = 2;
            this.rbDiscShowLogin.TabStop = true;
            this.rbDiscShowLogin.Text = "Zobrazovat jen registrovaným";
            this.rbDiscShowLogin.UseVisualStyleBackColor = true;
            this.rbDiscShowLogin.CheckedChanged += new System.EventHandler(this.rbDiscShowAll_CheckedChanged);
            this.rbDiscShowAll.AutoSize = true;
            this.rbDiscShowAll.Location = new System.Drawing.Point(11, 0x13);
            this.rbDiscShowAll.Name = "rbDiscShowAll";
            this.rbDiscShowAll.Size = new System.Drawing.Size(0xa8, 0x11);
            this.rbDiscShowAll.TabIndex = 0;
            this.rbDiscShowAll.TabStop = true;
            this.rbDiscShowAll.Text = "Zobrazovat všem zákazníkům";
            this.rbDiscShowAll.UseVisualStyleBackColor = true;
            this.rbDiscShowAll.CheckedChanged += new System.EventHandler(this.rbDiscShowAll_CheckedChanged);
            this.chbDiscEnabled.AutoSize = true;
            this.chbDiscEnabled.Location = new System.Drawing.Point(13, 15);
            this.chbDiscEnabled.Name = "chbDiscEnabled";
            this.chbDiscEnabled.Size = new System.Drawing.Size(0x9b, 0x11);
            this.chbDiscEnabled.TabIndex = 1;
            this.chbDiscEnabled.Text = "Povolit diskuse k výrobkům";
            this.chbDiscEnabled.UseVisualStyleBackColor = true;
            this.chbDiscEnabled.CheckedChanged += new System.EventHandler(this.chbDiscEnabled_CheckedChanged);
            this.tcSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tcSettings.Controls.Add(this.tpConfiguration);
            this.tcSettings.Controls.Add(this.tpTexts);
            this.tcSettings.Enabled = false;
            this.tcSettings.Location = new System.Drawing.Point(3, 0x26);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(0x2c9, 0x18c);
            this.tcSettings.TabIndex = 4;
            this.tpConfiguration.Controls.Add(this.pDiscSettings);
            this.tpConfiguration.Location = new System.Drawing.Point(4, 0x16);
            this.tpConfiguration.Name = "tpConfiguration";
            this.tpConfiguration.Padding = new System.Windows.Forms.Padding(3);
            this.tpConfiguration.Size = new System.Drawing.Size(0x2ac, 370);
            this.tpConfiguration.TabIndex = 0;
            this.tpConfiguration.Text = "Konfigurace";
            this.tpConfiguration.UseVisualStyleBackColor = true;
            this.tpTexts.AutoScroll = true;
            this.tpTexts.Location = new System.Drawing.Point(4, 0x16);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpTexts.Size = new System.Drawing.Size(0x2c1, 370);
            this.tpTexts.TabIndex = 1;
            this.tpTexts.Text = "Texty";
            this.tpTexts.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.tcSettings);
            base.Controls.Add(this.chbDiscEnabled);
            base.Name = "DiscControl";
            base.Size = new System.Drawing.Size(0x2f7, 0x1c5);
            this.pDiscSettings.ResumeLayout(false);
            this.gbDiscEmail.ResumeLayout(false);
            this.gbDiscEmail.PerformLayout();
            this.gbDiscCheck.ResumeLayout(false);
            this.gbDiscCheck.PerformLayout();
            this.gbDiscReply.ResumeLayout(false);
            this.gbDiscReply.PerformLayout();
            this.gbDiscShowType.ResumeLayout(false);
            this.gbDiscShowType.PerformLayout();
            this.tcSettings.ResumeLayout(false);
            this.tpConfiguration.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Text-box handlers run on every change to the text, so each keystroke rewrites the
        /// address in the email tag and flags the designer.
        /// </summary>
        private void leDiscAdminEmail_TextChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagEmail);
                if (tag != null)
                {
                    // The tag stores the trimmed address, while the text box keeps what was typed.
                    tag.SetTagValue("AdminAddress", this.leDiscAdminEmail.Text.Trim());
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Writes RecipientAddress. The field can be edited only while notifications are on, but a
        /// value typed earlier stays in the tag after they are turned off.
        /// </summary>
        private void leDiscRecEmail_TextChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagEmail);
                if (tag != null)
                {
                    tag.SetTagValue("RecipientAddress", this.leDiscRecEmail.Text.Trim());
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Writes SenderAddress, which loadValues fills from MailBasic's sender address when it is
        /// empty.
        /// </summary>
        private void leDiscSenderEmail_TextChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagEmail);
                if (tag != null)
                {
                    tag.SetTagValue("SenderAddress", this.leDiscSenderEmail.Text.Trim());
                }
                this.DataChanged();
            }
        }

        private void loadValues(Quaretix.InShop.LayoutModule.LayoutModule layoutModule)
        {
            // Suppresses every handler's write-back while the controls are filled from stored
            // values, so loading never rewrites tags or the forum and never marks the shop as
            // changed. The finally block clears it even when a cast or lookup throws.
            this.disableEvents = true;
            try
            {
                // MailBasic supplies the shop-wide recipient and sender addresses, used only when
                // the discussion email tag has empty ones.
                Tag tag = layoutModule.GetTag("MailBasic");
                // Both casts throw if the stored values are not strings. Null values pass through
                // and are handled by the empty checks further down.
                string basicRecipientAddress = (string) tag.GetTagValue("RecipientAddress");
                string basicSenderAddress = (string) tag.GetTagValue("SenderAddress");
                // Setting this checkbox also enables or disables the tabs, because that part of
                // its handler runs even while events are suppressed.
                this.chbDiscEnabled.Checked = this._Forum.ForumInProfileCollection.ForumIsDefinedForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
                Tag tag2 = this.tagGroups.Tags.FindTag(this._TagRights);
                // When a named tag is missing, its group of controls is disabled instead of
                // filled, and the handlers for it skip writing. The email and input-field tags
                // below follow the same rule.
                if (tag2 == null)
                {
                    this.gbDiscShowType.Enabled = false;
                    this.chbDiscCaptcha.Enabled = false;
                }
                else
                {
                    this.gbDiscShowType.Enabled = true;
                    this.chbDiscCaptcha.Enabled = true;
                    // Matching is case-insensitive. Any other value, including the "writeall"
                    // written for rbDiscShowAll, selects show-all.
                    switch (((string) tag2.GetTagValue("AccessType")).ToLower())
                    {
                        case "writelogin":
                            this.rbDiscWriteLogin.Checked = true;
                            break;

                        case "showlogin":
                            this.rbDiscShowLogin.Checked = true;
                            break;

                        default:
                            this.rbDiscShowAll.Checked = true;
                            break;
                    }
                    // The unboxing cast throws if CaptchaEnabled is missing or not a bool. The
                    // finally block still clears disableEvents.
                    this.chbDiscCaptcha.Checked = (bool) tag2.GetTagValue("CaptchaEnabled");
                }
                // Reply rights come from the forum object, not from a tag, so they load even when
                // tag groups lack the rights tag.
                this.rbDiscReplyAdmin.Checked = this._Forum.AnswerOnlyAdmin;
                // Both buttons are set so that the pair always matches the forum flag, whichever
                // of them was checked before.
                this.rbDiscReplyAll.Checked = !this._Forum.AnswerOnlyAdmin;
                tag2 = this.tagGroups.Tags.FindTag(this._TagEmail);
                if (tag2 == null)
                {
                    this.gbDiscEmail.Enabled = false;
                }
                else
                {
                    this.gbDiscEmail.Enabled = true;
                    // Setting Checked fires the send handler, which enables or disables the
                    // recipient field even though writing is suppressed.
                    this.chbDiscSendEnabled.Checked = (bool) tag2.GetTagValue("SendReportsToAdmin");
                    this.leDiscRecEmail.Text = (string) tag2.GetTagValue("RecipientAddress");
                    if (string.IsNullOrEmpty(this.leDiscRecEmail.Text))
                    {
                        // An empty address is shown with the MailBasic fallback. Because events
                        // are suppressed here, the fallback reaches the tag only when the user
                        // edits this field. The admin address falls back to the recipient address
                        // as well, not the sender.
                        this.leDiscRecEmail.Text = basicRecipientAddress;
                    }
                    this.leDiscAdminEmail.Text = (string) tag2.GetTagValue("AdminAddress");
                    if (string.IsNullOrEmpty(this.leDiscAdminEmail.Text))
                    {
                        this.leDiscAdminEmail.Text = basicRecipientAddress;
                    }
                    this.leDiscSenderEmail.Text = (string) tag2.GetTagValue("SenderAddress");
                    if (string.IsNullOrEmpty(this.leDiscSenderEmail.Text))
                    {
                        this.leDiscSenderEmail.Text = basicSenderAddress;
                    }
                    // Unlike AccessType, this comparison is case-sensitive. Anything other than
                    // "text" or "alternateview" selects index 0, html.
                    switch ((string) tag2.GetTagValue("MailFormat"))
                    {
                        case "text":
                            // Each assignment fires the format handler, which writes nothing here
                            // because events are suppressed.
                            this.cbDiscEmailFormat.SelectedIndex = 1;
                            break;

                        case "alternateview":
                            this.cbDiscEmailFormat.SelectedIndex = 2;
                            break;

                        default:
                            this.cbDiscEmailFormat.SelectedIndex = 0;
                            break;
                    }
                }
                tag2 = this.tagGroups.Tags.FindTag(this._TagInputFields);
                if (tag2 == null)
                {
                    this.gbDiscCheck.Enabled = false;
                }
                else
                {
                    this.gbDiscCheck.Enabled = true;
                    // Loaded in this order, email and WWW are set before their validation boxes.
                    // Only their Enabled state depends on them, so validation values load
                    // unchanged even when their parent box is off.
                    this.chbDiscName.Checked = (bool) tag2.GetTagValue("Name");
                    this.chbDiscSubject.Checked = (bool) tag2.GetTagValue("Subject");
                    this.chbDiscEmail.Checked = (bool) tag2.GetTagValue("Email");
                    this.chbDiscBody.Checked = (bool) tag2.GetTagValue("Body");
                    this.chbDiscWWW.Checked = (bool) tag2.GetTagValue("WWW");
                    this.chbDiscValidWW.Checked = (bool) tag2.GetTagValue("ValidWWW");
                    this.chbDiscValidEmail.Checked = (bool) tag2.GetTagValue("ValidEmail");
                    this.chbDiscField1.Checked = (bool) tag2.GetTagValue("Field1Enabled");
                    this.chbDiscField2.Checked = (bool) tag2.GetTagValue("Field2Enabled");
                }
            }
            finally
            {
                // Clearing the flag here lets every later user edit write through again.
                this.disableEvents = false;
            }
        }

        /// <summary>
        /// Both reply radio buttons share this handler, so one click runs it for the button being
        /// cleared and for the one being set. It writes from whichever is checked, so the end value
        /// is the same in either order.
        /// </summary>
        private void rbDiscReplyAll_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                if (this.rbDiscReplyAdmin.Checked)
                {
                    // The forum is changed in memory. It is persisted only when Save runs.
                    this._Forum.AnswerOnlyAdmin = true;
                }
                if (this.rbDiscReplyAll.Checked)
                {
                    this.Forum.AnswerOnlyAdmin = false;
                }
                this.DataChanged();
            }
        }

        /// <summary>
        /// Shared by the three access radio buttons. Each maps to one AccessType value: show-all to
        /// "writeall", write-login to "writelogin" and show-login to "showlogin". Unlike the other
        /// handlers, data is marked changed only when the rights tag exists.
        /// </summary>
        private void rbDiscShowAll_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.disableEvents)
            {
                Tag tag = this.tagGroups.Tags.FindTag(this._TagRights);
                if (tag != null)
                {
                    // Unchecking one button also runs this handler. Because it writes whichever
                    // button is checked at that moment, the final AccessType is the same in either
                    // order.
                    if (this.rbDiscShowAll.Checked)
                    {
                        tag.SetTagValue("AccessType", "writeall");
                    }
                    if (this.rbDiscWriteLogin.Checked)
                    {
                        tag.SetTagValue("AccessType", "writelogin");
                    }
                    if (this.rbDiscShowLogin.Checked)
                    {
                        tag.SetTagValue("AccessType", "showlogin");
                    }
                    this.DataChanged();
                }
            }
        }

        /// <summary>
        /// The forum is saved before the tag groups. Each is skipped when it is not set.
        /// </summary>
        internal void Save()
        {
            if (this._Forum != null)
            {
                // Runs first, so the forum is saved even if saving the tag groups then throws.
                this._Forum.Save(true);
            }
            if (this.tagGroups != null)
            {
                this.tagGroups.Save(true);
            }
        }

        /// <summary>
        /// Edits in the texts tab flag the designer as changed, like edits on the configuration
        /// tab.
        /// </summary>
        private void textGroupControl_DataChangedEvent(object sender)
        {
            this.DataChanged();
        }

        /// <summary>
        /// Saves this panel's forum and tags first, then forwards the event to this control's own
        /// listeners.
        /// </summary>
        private void textGroupControl_SaveTextEvent(object sender)
        {
            this.Save();
            this.SaveTextEvent(sender);
        }

        /// <summary>
        /// Sets every caption from the language manager by numeric ID and rebuilds the format list.
        /// It must run before loadValues so that the list's three items exist when an index is
        /// chosen.
        /// </summary>
        internal void UpdateGui()
        {
            this.chbDiscEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3135);
            this.gbDiscShowType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3136);
            this.rbDiscShowAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3137);
            this.rbDiscWriteLogin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3138);
            this.rbDiscShowLogin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3139);
            this.gbDiscReply.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3140);
            this.rbDiscReplyAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3141);
            this.rbDiscReplyAdmin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3142);
            this.gbDiscEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3143);
            this.chbDiscSendEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3144);
            this.leDiscRecEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3145);
            this.leDiscAdminEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3146);
            this.leDiscSenderEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3147);
            this.gbDiscCheck.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3148);
            this.chbDiscCaptcha.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3149);
            this.chbDiscName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3150);
            this.chbDiscSubject.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3151);
            this.chbDiscBody.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3152);
            this.chbDiscEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3153);
            this.chbDiscValidEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3154);
            this.chbDiscWWW.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3155);
            this.chbDiscValidWW.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3156);
            this.chbDiscField1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3157);
            this.chbDiscField2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3159);
            this.tpTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3248);
            this.tpConfiguration.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3247);
            // Applied only here, so a change to ReplyGroupEnabled shows the next time UpdateGui
            // runs.
            this.gbDiscReply.Visible = this.ReplyGroupEnabled;
            this.lFormatEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3163);
            // Clearing the items drops the current selection. loadValues selects it again from the
            // stored MailFormat.
            this.cbDiscEmailFormat.Items.Clear();
            // The order of these three items fixes the index mapping: first html (0), then text
            // (1), then alternateview (2). The format handler and loadValues rely on it.
            this.cbDiscEmailFormat.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3161));
            this.cbDiscEmailFormat.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3162));
            this.cbDiscEmailFormat.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3164));
        }

        /// <summary>
        /// A null Forum hides the whole control. Otherwise it reloads tag groups by the forum's
        /// TagGroups name, refills the controls and rebuilds the texts tab.
        /// </summary>
        internal void UpdateGuiData(Quaretix.InShop.LayoutModule.LayoutModule layoutModule)
        {
            if (this._Forum != null)
            {
                this.Visible = true;
                // When the forum has no TagGroups name, tagGroups keeps whatever an earlier call
                // loaded.
                if (!string.IsNullOrEmpty(this._Forum.TagGroups))
                {
                    // Any failure loading the named tag groups is swallowed. tagGroups is then
                    // cleared, so groups loaded for an earlier forum are not shown or saved.
                    try
                    {
                        this.tagGroups = layoutModule.GetTagGroups(this._Forum.TagGroups);
                    }
                    catch
                    {
                        this.tagGroups = null;
                    }
                }
                if (this.tagGroups == null)
                {
                    // Without tag groups the configuration panel is hidden and the texts tab is
                    // left as it was.
                    this.pDiscSettings.Visible = false;
                }
                else
                {
                    TextGroupControl control;
                    this.pDiscSettings.Visible = true;
                    // The controls are filled before the texts tab is rebuilt, and only when tag
                    // groups are present.
                    this.loadValues(layoutModule);
                    // TextGroupID is passed as it stands, a comma-separated list that may end in a
                    // comma. Null or empty skips rebuilding the texts tab.
                    if (!string.IsNullOrEmpty(this.TextGroupID))
                    {
                        // The new text control is subscribed below, so its edits flag this
                        // designer and its saves go through Save.
                        control = new TextGroupControl(this.TextGroupID) {
                            Dock = DockStyle.None
                        };
                        // Removes the text control from an earlier call, so the tab holds a single
                        // one after each refresh.
                        this.tpTexts.Controls.Clear();
                        control.DataChangedEvent += new TextGroupControl.DataChangedEventHandler(this.textGroupControl_DataChangedEvent);
                        control.SaveTextEvent += new TextGroupControl.SaveTextEventHandler(this.textGroupControl_SaveTextEvent);
                        this.tpTexts.Controls.Add(control);
                        // Fill docking is set after the control has been added to the tab.
                        control.Dock = DockStyle.Fill;
                    }
                }
            }
            else
            {
                this.Visible = false;
            }
        }

        public int EnabledTextID
        {
            get
            {
                return this._EnabledTextID;
            }
            set
            {
                this._EnabledTextID = value;
            }
        }

        /// <summary>
        /// The setter only stores the forum. The controls show the new forum only after
        /// UpdateGuiData runs.
        /// </summary>
        public Forum Forum
        {
            get
            {
                return this._Forum;
            }
            set
            {
                this._Forum = value;
            }
        }

        /// <summary>
        /// UpdateGui reads this, so a new value takes effect on its next run.
        /// </summary>
        public bool ReplyGroupEnabled
        {
            get
            {
                return this._ReplyGroupEnabled;
            }
            set
            {
                this._ReplyGroupEnabled = value;
            }
        }

        public string TagEmail
        {
            get
            {
                return this._TagEmail;
            }
            set
            {
                this._TagEmail = value;
            }
        }

        public string TagInputFields
        {
            get
            {
                return this._TagInputFields;
            }
            set
            {
                this._TagInputFields = value;
            }
        }

        /// <summary>
        /// Used for AccessType and CaptchaEnabled. A name not found in tagGroups disables the
        /// access group and the captcha box on the next load.
        /// </summary>
        public string TagRights
        {
            get
            {
                return this._TagRights;
            }
            set
            {
                this._TagRights = value;
            }
        }

        /// <summary>
        /// Read only by UpdateGuiData, so a new value rebuilds the texts tab on its next call.
        /// </summary>
        public string TextGroupID
        {
            get
            {
                return this._TextGroupID;
            }
            set
            {
                this._TextGroupID = value;
            }
        }
    }
}
