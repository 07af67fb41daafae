/*
 * Shows a modal message dialog whose body is drawn by an AVHTMLLabel on a DropShadowForm that is
 * built anew on each Show call and torn down when it closes. One Show path takes MessageBoxButtons
 * and returns the form's DialogResult, optionally with a checkbox whose state is passed back. The
 * other takes MemoryBoxButtons and returns MemoryDialogResult, which Button_Click copies from the
 * clicked button's Tag. Both size the form from the label's content height, lay the buttons out
 * along the bottom, and hook Paint (gradient, icon, OnIconDraw), Shown (default focus, countdown
 * start) and KeyDown (Escape and & mnemonics). The dialogForm, timeOutButton and checkBox fields
 * hold state for the current call that the timer and event handlers read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// Holds its settings between calls, so one instance can be configured once and shown several
    /// times. Each Show builds and disposes its own form, label and buttons.
    /// </summary>
    public class HTMLDialog : IDisposable
    {
        #region Events

        /// <summary>
        /// Handlers get an OnIconDrawArguments built from the icon Paint has chosen, which may be
        /// null. Whatever Icon the handler leaves in it is what gets drawn.
        /// </summary>
        public delegate void IconDraw(object sender, OnIconDrawArguments e);

        /// <summary>
        /// Event invoked before the dialog icon is drawn.
        /// </summary>
        public event IconDraw OnIconDraw;

        #endregion Events

        #region Declarations

        /// <summary>
        /// Serves two purposes: it becomes the form's window icon, and Paint draws it in the client
        /// area only when it is wider than 16 pixels and MessageBoxIcon is None.
        /// </summary>
        Icon icon;
        /// <summary>
        /// Handed to the label in both Show paths so that images referenced in the HTML text can be
        /// resolved.
        /// </summary>
        ImageList imageList;
        /// <summary>
        /// Created only by the timed constructor and null otherwise. Every use is guarded by a null
        /// check, so untimed dialogs wait for the user.
        /// </summary>
        Timer timer;
        /// <summary>
        /// Seconds still to be shown in the countdown caption. It starts at the constructor's
        /// timeOut value and is decremented once per tick.
        /// </summary>
        int timerCounter;
        /// <summary>
        /// Found by dialogForm_Shown by matching timeOutButtonDialogResult. Its caption is
        /// rewritten on each tick.
        /// </summary>
        Button timeOutButton;
        /// <summary>
        /// The form of the Show call in progress. timer_Tick needs this field because the timer's
        /// own sender is not the form.
        /// </summary>
        Form dialogForm;
        /// <summary>
        /// Captured before the first tick so each tick can rebuild the caption from the plain text
        /// instead of appending to an already formatted one.
        /// </summary>
        string timeOutButtonOriginalText;
        DialogResult timeOutButtonDialogResult;
        /// <summary>
        /// Exists only while a Show call with showCheckBox true is running. The finally block
        /// disposes it and sets it back to null.
        /// </summary>
        CheckBox checkBox;

        public bool ShowCheckBox { get; set; }

        /// <summary>
        /// Stav checkboxu - zda je zaškrtlý
        /// </summary>
        public bool CheckBoxChecked { get; set; }

        #endregion Declarations

        /// <summary>
        /// Default captions. The &amp; marks the mnemonic letter: WinForms underlines it, and
        /// dialogForm_KeyDown matches it against key presses.
        /// </summary>
        string buttonTextOK = "&OK";
        string buttonTextYes = "&Ano";
        string buttonTextNo = "&Ne";
        string buttonTextCancel = "&Storno";
        string buttonTextAbort = "&Zrušit";
        string buttonTextRetry = "&Opakovat";
        string buttonTextIgnore = "&Ignorovat";
        /// <summary>
        /// The two "all" captions are used only by the MemoryBoxButtons layouts. They have no
        /// property, and UpdateLanguageTexts leaves them as they are.
        /// </summary>
        string buttonTextAllYes = "An&o všem";
        string buttonTextAllNo = "Ne &všem";

        /// <summary>
        /// Replaced by UpdateLanguageTexts only when a non-empty text is given.
        /// </summary>
        private string checkBoxText = "&Příště se již nedotazovat";

        /// <summary>
        /// Layout metrics in pixels. buttonXOffset is the horizontal gap between buttons and the
        /// form's side padding. buttonYOffset is the top and bottom padding. buttonPadding is added
        /// on each side of the measured text in AdjustButtonSize.
        /// </summary>
        int buttonWidth = 90;
        int buttonHeight = 21;
        int buttonXOffset = 7;
        int buttonYOffset = 15;
        int buttonPadding = 6;
        /// <summary>
        /// Lower bound applied through Math.Max when the form height is computed from the label.
        /// </summary>
        int dialogMinimalHeight = 120;
        /// <summary>
        /// Half the primary screen's working-area height, taken when the instance is created.
        /// </summary>
        int dialogMaximalHeight = Screen.PrimaryScreen.WorkingArea.Height / 2;

        /// <summary>
        /// {0} is the button's original caption and {1} the remaining seconds, so an OK button
        /// counting down reads "&amp;OK  [5]".
        /// </summary>
        string timeOutButtonTextMask = "{0}  [{1}]";

        MessageBoxIcon messageBoxIcon = MessageBoxIcon.None;
        /// <summary>
        /// Client coordinates of the icon's top-left corner, as passed to DrawIcon in
        /// dialogForm_Paint.
        /// </summary>
        Point messageBoxIconPosition = new Point(10, 15);

        public HTMLDialog()
        {
            // MemoryDialogResult is changed only by Button_Click. A memory dialog that closes
            // without a tagged button click therefore returns whatever value the property already
            // holds, which is Cancel on a fresh instance.
            MemoryDialogResult = MemoryDialogResult.Cancel;
            ShowCheckBox = false;
        }

        /// <summary>
        /// timeOut is the number of seconds shown in the countdown. timeOutButton names the
        /// DialogResult of the button that counts down and whose result closes the form.
        /// </summary>
        public HTMLDialog(int timeOut, DialogResult timeOutButton)
        {
            timer = new Timer();
            // One tick per second. With timeOut 3, Shown paints "[3]" without a decrement, ticks
            // then show [2], [1] and [0], and the fourth tick drops the counter to -1 and closes
            // the form. That is about four seconds after it appears.
            timer.Interval = 1000;
            timerCounter = timeOut;
            timeOutButtonDialogResult = timeOutButton;
            timer.Tick += new EventHandler(timer_Tick);
            MemoryDialogResult = MemoryDialogResult.Cancel;
            ShowCheckBox = false;
        }

        /// <summary>
        /// A null sender marks the initial call from dialogForm_Shown. That call only paints the
        /// caption and does not use up a second.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (sender != null)
                timerCounter--;

            // On a modal form, setting DialogResult to anything other than None ends ShowDialog
            // with that value, so this is how the countdown closes the dialog.
            if (timerCounter < 0)
                dialogForm.DialogResult = timeOutButton.DialogResult;
            else
                timeOutButton.Text = string.Format(timeOutButtonTextMask, timeOutButtonOriginalText, timerCounter);
        }

        /// <summary>
        /// Pozice ikony v messageboxu.
        /// </summary>
        public Point MessageBoxIconPosition
        {
            get { return messageBoxIconPosition; }
            set { messageBoxIconPosition = value; }
        }

        /// <summary>
        /// Ikona v messageboxu. Pokud je nastavena, má přednost před vlastností Icon.
        /// </summary>
        public MessageBoxIcon MessageBoxIcon
        {
            // Any value other than None fixes the label's left indent at two gaps plus 32 pixels,
            // whatever the size of the drawn system icon.
            get { return messageBoxIcon; }
            set { messageBoxIcon = value; }
        }

        /// <summary>
        /// Seznam ikon pro zobrazení v HTML textu - viz HTML tag Img.
        /// </summary>
        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        /// <summary>
        /// Ikona hlavního okna zprávy. Ve zprávě se vykreslí, pokud není nastavena vlastnost MessageBoxIcon.
        /// </summary>
        public Icon Icon
        {
            // The 16-pixel width test here and in Paint is shared: a small icon only appears in
            // the title bar and leaves the text unindented.
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// Text 'OK' tlačítka.
        /// </summary>
        public string ButtonTextOK
        {
            get { return buttonTextOK; }
            set { buttonTextOK = value; }
        }

        /// <summary>
        /// Text 'Ano' tlačítka.
        /// </summary>
        public string ButtonTextYes
        {
            get { return buttonTextYes; }
            set { buttonTextYes = value; }
        }

        /// <summary>
        /// Text 'Ne' tlačítka.
        /// </summary>
        public string ButtonTextNo
        {
            get { return buttonTextNo; }
            set { buttonTextNo = value; }
        }

        /// <summary>
        /// Text 'Storno' tlačítka.
        /// </summary>
        public string ButtonTextCancel
        {
            get { return buttonTextCancel; }
            set { buttonTextCancel = value; }
        }

        /// <summary>
        /// Text 'Abort' tlačítka.
        /// </summary>
        public string ButtonTextAbort
        {
            get { return buttonTextAbort; }
            set { buttonTextAbort = value; }
        }

        /// <summary>
        /// Text 'Retry' tlačítka.
        /// </summary>
        public string ButtonTextRetry
        {
            get { return buttonTextRetry; }
            set { buttonTextRetry = value; }
        }

        /// <summary>
        /// Text 'Ignore' tlačítka.
        /// </summary>
        public string ButtonTextIgnore
        {
            get { return buttonTextIgnore; }
            set { buttonTextIgnore = value; }
        }

        /// <summary>
        /// Starting width of each button. The layouts compute positions from this value, and only
        /// the YesNoCancel layout widens buttons to fit their text.
        /// </summary>
        public int ButtonWidth
        {
            get { return buttonWidth; }
            set { buttonWidth = value; }
        }

        public int ButtonHeight
        {
            get { return buttonHeight; }
            set { buttonHeight = value; }
        }

        /// <summary>
        /// Also used as the form's left and right padding and, doubled, as the margin around the
        /// icon in the label's left indent.
        /// </summary>
        public int ButtonXOffset
        {
            get { return buttonXOffset; }
            set { buttonXOffset = value; }
        }

        /// <summary>
        /// Used as the form's top and bottom padding and as the distance from the button row to the
        /// bottom of the client area.
        /// </summary>
        public int ButtonYOffset
        {
            get { return buttonYOffset; }
            set { buttonYOffset = value; }
        }

        public int DialogMinimalHeight
        {
            get { return dialogMinimalHeight; }
            set { dialogMinimalHeight = value; }
        }

        /// <summary>
        /// Nastaví dostupnost tlačítka Yes pro MessageBoxButtons.YesNoCancel
        /// </summary>
        public bool ButtonYesEnabled
        {
            // Read only by the MessageBoxButtons.YesNoCancel layout. A disabled button is also
            // skipped by the mnemonic search in dialogForm_KeyDown.
            get { return _ButtonYesEnabled; }
            set { _ButtonYesEnabled = value; }
        }
        private bool _ButtonYesEnabled = true;

        /// <summary>
        /// Nastaví dostupnost tlačítka No pro MessageBoxButtons.YesNoCancel
        /// </summary>
        public bool ButtonNoEnabled
        {
            // Read only by the YesNoCancel layout in the same way as ButtonYesEnabled.
            get { return _ButtonNoEnabled;}
            set { _ButtonNoEnabled = value; }
        }
        private bool _ButtonNoEnabled = true;

        /// <summary>
        /// Aktualizace názvů tlačítek a textu pro checkbox (zda se má zobrazovat tato zpráva).
        /// </summary>
        public void UpdateLanguageTexts(string buttonTextOK, string buttonTextYes, string buttonTextNo, string buttonTextCancel, string buttonTextAbort, string buttonTextRetry, string buttonTextIgnore)
        {
            // Passing null keeps the current checkbox text, because the full overload ignores a
            // null or empty checkText.
            UpdateLanguageTexts(buttonTextOK, buttonTextYes, buttonTextNo, buttonTextCancel, buttonTextAbort, buttonTextRetry, buttonTextIgnore, null);
        }

        /// <summary>
        /// Aktualizace názvů tlačítek a textu pro checkbox (zda se má zobrazovat tato zpráva).
        /// </summary>
        public void UpdateLanguageTexts(string buttonTextOK, string buttonTextYes, string buttonTextNo, string buttonTextCancel, string buttonTextAbort, string buttonTextRetry, string buttonTextIgnore, string checkText)
        {
            // The button captions are stored exactly as given, null or empty included. Only
            // checkText is filtered.
            this.buttonTextOK = buttonTextOK;
            this.buttonTextYes = buttonTextYes;
            this.buttonTextNo = buttonTextNo;
            this.buttonTextCancel = buttonTextCancel;
            this.buttonTextAbort = buttonTextAbort;
            this.buttonTextRetry = buttonTextRetry;
            this.buttonTextIgnore = buttonTextIgnore;

            if (!string.IsNullOrEmpty(checkText))
                checkBoxText = checkText;
        }

        /// <summary>
        /// Only ever widens a button, never narrows it. With buttonPadding 6, text measuring 100
        /// pixels gives 112 and replaces a width of 90. Text measuring 60 gives 72 and leaves 90 in
        /// place. The Text string is measured as given.
        /// </summary>
        private void AdjustButtonSize(Button btn)
        {
            Graphics g = btn.CreateGraphics();

            int width = (int)g.MeasureString(btn.Text, btn.Font).Width + 2 * buttonPadding;

            if (btn.Width < width)
                btn.Width = width;
        }

        private MemoryDialogResult _memoryDialogResult;
        /// <summary>
        /// The answer of the MemoryBoxButtons Show. Button_Click writes it, and it is not reset at
        /// the start of a call.
        /// </summary>
        public MemoryDialogResult MemoryDialogResult { get { return _memoryDialogResult; } set { _memoryDialogResult = value; } }

        /// <summary>
        /// Zobrazí dotazovací okno.
        /// </summary>
        public MemoryDialogResult Show(string caption, string text, MemoryBoxButtons buttons)
        {
            // The form is disposed both by the finally block and by the using statement.
            using (DropShadowForm frm = new DropShadowForm())
            {
                try
                {
                    // Set first so timer_Tick, which runs later on the UI thread, can close this
                    // form.
                    dialogForm = frm;
                    frm.TopMost = true;
                    frm.Text = caption;

                    #region Panel

                    using (AVHTMLLabel label = new AVHTMLLabel())
                    {
                        try
                        {
                            // Set before the label is measured, so ContentHeight is computed with
                            // the font the dialog will show.
                            frm.Font = new Font("Tahoma", frm.Font.Size);
                            label.Text = text;
                            label.Parent = frm;
                            label.Dock = DockStyle.Top;
                            label.BackColor = Color.Transparent;
                            label.ImageList = imageList;

                            // Indent rule, with buttonXOffset 7. With no MessageBoxIcon and no
                            // OnIconDraw handler, a 32-pixel icon gives 7*2+32 = 46, while a
                            // missing or 16-pixel icon gives 0 because Paint will not draw it.
                            // With a MessageBoxIcon or a handler, the indent is always 46.
                            if (messageBoxIcon == MessageBoxIcon.None && OnIconDraw == null)
                            {
                                if (icon == null || icon.Width <= 16)
                                    label.LeftIndent = 0;
                                else
                                    label.LeftIndent = buttonXOffset * 2 + icon.Width;
                            }
                            else
                                label.LeftIndent = buttonXOffset * 2 + 32;

                            if (icon != null)
                                frm.Icon = icon;
                            frm.KeyPreview = true;
                            // The Tag carries the button set so dialogForm_Shown can pick which
                            // button to focus.
                            frm.Tag = buttons;
                            frm.ShowIcon = icon != null;
                            frm.ShowInTaskbar = false;
                            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                            frm.MinimizeBox = false;
                            frm.MaximizeBox = false;
                            frm.Padding = new Padding(buttonXOffset, buttonYOffset, buttonXOffset, buttonYOffset);
                            frm.StartPosition = FormStartPosition.CenterScreen;
                            // The width is fixed before ContentHeight is read. The label is docked
                            // to the top, so it takes the form's client width, and its height
                            // depends on where the text wraps. A 1920-pixel working area gives
                            // 768.
                            frm.Width = (int)(Screen.PrimaryScreen.WorkingArea.Width / 2.5);
                            label.Height = label.ContentHeight();
                            // Content height plus the button row and two vertical gaps, plus twice
                            // the non-client height. With a 30-pixel frame, an empty label gives
                            // 0+21+30+60 = 111, which the minimum raises to 120.
                            frm.Height = Math.Max(label.Height + buttonHeight + 2 * buttonYOffset + 2 * (frm.Height - frm.ClientSize.Height), dialogMinimalHeight);
                            frm.Paint += dialogForm_Paint;
                            frm.Shown += dialogForm_Shown;
                            frm.KeyDown += dialogForm_KeyDown;
                            Graphics graphics = frm.CreateGraphics();

                            #endregion Panel

                            #region Buttons

                            switch (buttons)
                            {
                                // Any MemoryBoxButtons value other than the two named cases gets a
                                // single centred OK button. It has no Click handler and so leaves
                                // MemoryDialogResult unchanged.
                                default:
                                    Button okButton = new Button();
                                    okButton.Parent = frm;
                                    okButton.DialogResult = DialogResult.OK;
                                    okButton.Text = buttonTextOK;
                                    okButton.Width = buttonWidth;
                                    okButton.Height = buttonHeight;
                                    okButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    okButton.Left = (frm.ClientSize.Width - buttonWidth) / 2;
                                    okButton.Name = "okButton";
                                    break;

                                // Built from the right towards the left: "No to all" starts two
                                // slots right of centre, and No, "Yes to all", Yes and Cancel
                                // follow to its left, each separated by buttonXOffset.
                                case MemoryBoxButtons.YesNoAllCancel:
                                    // Each of these buttons has DialogResult OK, so any click
                                    // closes the form. Which answer was chosen is carried in Tag
                                    // and copied by Button_Click, whose Click handler runs before
                                    // ShowDialog returns.
                                    Button noAllButton = new Button();
                                    noAllButton.Parent = frm;
                                    noAllButton.DialogResult = DialogResult.OK;
                                    noAllButton.Click += Button_Click;
                                    noAllButton.Tag = MemoryDialogResult.NoToAll;
                                    noAllButton.Text = buttonTextAllNo;
                                    noAllButton.Width = buttonWidth;
                                    noAllButton.Height = buttonHeight;
                                    noAllButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    // With a client width of 760, buttonWidth 90 and buttonXOffset
                                    // 7: (760-90)/2 = 335, plus 2*97 gives 529. No then lands at
                                    // 432, "Yes to all" at 335, Yes at 238 and Cancel at 141.
                                    noAllButton.Left = (frm.ClientSize.Width - buttonWidth) / 2 + 2 * (buttonWidth + buttonXOffset);
                                    noAllButton.Name = "noallButton";

                                    Button noButton = new Button();
                                    noButton.Parent = frm;
                                    noButton.DialogResult = DialogResult.OK;
                                    noButton.Click += Button_Click;
                                    noButton.Tag = MemoryDialogResult.No;
                                    noButton.Text = buttonTextNo;
                                    noButton.Width = buttonWidth;
                                    noButton.Height = buttonHeight;
                                    noButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    noButton.Left = noAllButton.Left - noButton.Width - buttonXOffset; ;
                                    noButton.Name = "noButton";

                                    Button yesAllButton = new Button();
                                    yesAllButton.Parent = frm;
                                    yesAllButton.DialogResult = DialogResult.OK;
                                    yesAllButton.Click += Button_Click;
                                    yesAllButton.Tag = MemoryDialogResult.YesToAll;
                                    yesAllButton.Text = buttonTextAllYes;
                                    yesAllButton.Width = buttonWidth;
                                    yesAllButton.Height = buttonHeight;
                                    yesAllButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    yesAllButton.Left = noButton.Left - yesAllButton.Width - buttonXOffset; ;
                                    yesAllButton.Name = "yesallButton";



                                    Button yesButton = new Button();
                                    yesButton.Tag = MemoryDialogResult.Yes;
                                    yesButton.DialogResult = DialogResult.OK;
                                    yesButton.Parent = frm;
                                    yesButton.Click += Button_Click;
                                    yesButton.Tag = MemoryDialogResult.Yes;
                                    yesButton.Text = buttonTextYes;
                                    yesButton.Width = buttonWidth;
                                    yesButton.Height = buttonHeight;
                                    yesButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    yesButton.Left = yesAllButton.Left - yesAllButton.Width - buttonXOffset;
                                    yesButton.Name = "yesButton";

                                    Button cancelButton = new Button();
                                    cancelButton.Parent = frm;
                                    cancelButton.DialogResult = DialogResult.OK;
                                    cancelButton.Click += Button_Click;
                                    cancelButton.Tag = MemoryDialogResult.Cancel;
                                    cancelButton.Text = buttonTextCancel;
                                    cancelButton.Width = buttonWidth;
                                    cancelButton.Height = buttonHeight;
                                    cancelButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    cancelButton.Left = yesButton.Left - cancelButton.Width - buttonXOffset;
                                    cancelButton.Name = "cancelButton";
                                    break;

                                case MemoryBoxButtons.YesNoAll:
                                    // The variables declared in the previous case are reused here.
                                    // C# gives switch-section locals the scope of the whole switch
                                    // block.
                                    noAllButton = new Button();
                                    noAllButton.Parent = frm;
                                    noAllButton.DialogResult = DialogResult.OK;
                                    noAllButton.Click += Button_Click;
                                    noAllButton.Tag = MemoryDialogResult.NoToAll;
                                    noAllButton.Text = buttonTextAllNo;
                                    noAllButton.Width = buttonWidth;
                                    noAllButton.Height = buttonHeight;
                                    noAllButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    // Starts half a button right of centre and chains leftwards.
                                    // With client width 760: "No to all" 425, No 328, "Yes to all"
                                    // 231, Yes 134.
                                    noAllButton.Left = (frm.ClientSize.Width + buttonWidth) / 2;
                                    noAllButton.Name = "noallButton";

                                    noButton = new Button();
                                    noButton.Parent = frm;
                                    noButton.DialogResult = DialogResult.OK;
                                    noButton.Click += Button_Click;
                                    noButton.Tag = MemoryDialogResult.No;
                                    noButton.Text = buttonTextNo;
                                    noButton.Width = buttonWidth;
                                    noButton.Height = buttonHeight;
                                    noButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    noButton.Left = noAllButton.Left - noButton.Width - buttonXOffset; ;
                                    noButton.Name = "noButton";

                                    yesAllButton = new Button();
                                    yesAllButton.Parent = frm;
                                    yesAllButton.DialogResult = DialogResult.OK;
                                    yesAllButton.Click += Button_Click;
                                    yesAllButton.Tag = MemoryDialogResult.YesToAll;
                                    yesAllButton.Text = buttonTextAllYes;
                                    yesAllButton.Width = buttonWidth;
                                    yesAllButton.Height = buttonHeight;
                                    yesAllButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    yesAllButton.Left = noButton.Left - yesAllButton.Width - buttonXOffset; ;
                                    yesAllButton.Name = "yesallButton";

                                    yesButton = new Button();
                                    yesButton.Tag = MemoryDialogResult.Yes;
                                    yesButton.DialogResult = DialogResult.OK;
                                    yesButton.Parent = frm;
                                    yesButton.Click += Button_Click;
                                    yesButton.Tag = MemoryDialogResult.Yes;
                                    yesButton.Text = buttonTextYes;
                                    yesButton.Width = buttonWidth;
                                    yesButton.Height = buttonHeight;
                                    yesButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    yesButton.Left = yesAllButton.Left - yesAllButton.Width - buttonXOffset;
                                    yesButton.Name = "yesButton";
                                    break;
                            }

                            // The return value is taken before the finally blocks run, so the
                            // disposal of the label, timer and form does not affect it.
                            frm.ShowDialog();
                            return MemoryDialogResult;
                            #endregion
                        }
                        finally
                        {
                            label.Dispose();
                        }
                    }
                }
                finally
                {
                    // The timer is released when the dialog closes, whether by a click, the
                    // countdown or an exception.
                    if (timer != null)
                        timer.Dispose();
                    frm.Dispose();
                }
            }
        }

        /// <summary>
        /// Only buttons whose Tag holds a MemoryDialogResult change the answer, so the untagged OK
        /// button of the default layout leaves it as it was.
        /// </summary>
        void Button_Click(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn.Tag != null && btn.Tag is MemoryDialogResult)
                MemoryDialogResult = (MemoryDialogResult)btn.Tag;
        }

        /// <summary>
        /// Zobrazí dotazovací okno.
        /// </summary>
        public DialogResult Show(string caption, string text, MessageBoxButtons buttons)
        {
            bool checkBoxChecked;
            // Shows the dialog without a checkbox and discards the flag, which stays false.
            return Show(caption, text, buttons, false, out checkBoxChecked);
        }

        /// <summary>
        /// Zobrazí dotazovací okno.
        /// </summary>
        public DialogResult Show(string caption, string text, MessageBoxButtons msgButtons, bool showCheckBox, out bool checkBoxChecked)
        {
            // Both the out parameter and the property are reset, so a call where the box is never
            // toggled reports false.
            checkBoxChecked = false;
            CheckBoxChecked = false;
            using (DropShadowForm frm = new DropShadowForm())
            {
                try
                {
                    dialogForm = frm;
                    frm.TopMost = true;
                    frm.Text = caption;

                    if (showCheckBox)
                    {
                        // Docked to the bottom and wired to checkBox_CheckedChanged, which keeps
                        // CheckBoxChecked current while the dialog is open.
                        checkBox = new CheckBox();
                        checkBox.Text = checkBoxText;
                        checkBox.Parent = frm;
                        checkBox.Dock = DockStyle.Bottom;
                        checkBox.CheckedChanged += checkBox_CheckedChanged;
                    }

                    #region Panel

                    using (AVHTMLLabel label = new AVHTMLLabel())
                    {
                        try
                        {
                            frm.Font = new Font("Tahoma", frm.Font.Size);
                            label.Text = text;
                            label.Parent = frm;
                            label.Dock = DockStyle.Top;
                            label.BackColor = Color.Transparent;
                            label.ImageList = imageList;

                            if (messageBoxIcon == MessageBoxIcon.None && OnIconDraw == null)
                            {
                                if (icon == null || icon.Width <= 16)
                                    label.LeftIndent = 0;
                                else
                                    label.LeftIndent = buttonXOffset * 2 + icon.Width;
                            }
                            else
                                label.LeftIndent = buttonXOffset * 2 + 32;

                            if (icon != null)
                                frm.Icon = icon;
                            frm.KeyPreview = true;
                            frm.Tag = msgButtons;
                            frm.ShowIcon = icon != null;
                            frm.ShowInTaskbar = false;
                            frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                            frm.MinimizeBox = false;
                            frm.MaximizeBox = false;
                            frm.Padding = new Padding(buttonXOffset, buttonYOffset, buttonXOffset, buttonYOffset);
                            frm.StartPosition = FormStartPosition.CenterScreen;
                            frm.Width = (int)(Screen.PrimaryScreen.WorkingArea.Width / 2.5);
                            label.Height = label.ContentHeight();
                            // Same height rule as the MemoryBoxButtons Show. It does not include
                            // the checkbox, which is accounted for after the buttons are placed.
                            int height = Math.Max(label.Height + buttonHeight + 2 * buttonYOffset + 2 * (frm.Height - frm.ClientSize.Height), dialogMinimalHeight);
                            frm.Height = height;
                            frm.Paint += dialogForm_Paint;
                            frm.Shown += dialogForm_Shown;
                            frm.KeyDown += dialogForm_KeyDown;
                            Graphics graphics = frm.CreateGraphics();

                            #endregion Panel

                            #region Buttons

                            // Collects every created button so moveButtons can shift the whole row
                            // if the form is later narrowed.
                            List<Button> buttons = new List<Button>();
                            // Tracks the rightmost button edge in client coordinates, used to
                            // widen the form if the row does not fit.
                            int maxWidth = 0;
                            switch (msgButtons)
                            {
                                // Any MessageBoxButtons value without its own case, including OK,
                                // gets a single centred OK button.
                                default:
                                    Button okButton = new Button();
                                    buttons.Add(okButton);
                                    okButton.Parent = frm;
                                    okButton.DialogResult = DialogResult.OK;
                                    okButton.Text = buttonTextOK;
                                    okButton.Width = buttonWidth;
                                    okButton.Height = buttonHeight;
                                    okButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    okButton.Left = (frm.ClientSize.Width - buttonWidth) / 2;
                                    okButton.Name = "okButton";
                                    if (okButton.Left + okButton.Width > maxWidth) maxWidth = okButton.Left + okButton.Width;
                                    break;

                                // Retry is centred, with Abort one slot to its left and Ignore one
                                // slot to its right. With client width 760, that puts Retry at
                                // 335, Abort at 238 and Ignore at 432, so the row ends at 522.
                                case MessageBoxButtons.AbortRetryIgnore:
                                    Button retryButton = new Button();
                                    buttons.Add(retryButton);
                                    retryButton.Parent = frm;
                                    retryButton.DialogResult = DialogResult.Retry;
                                    retryButton.Text = buttonTextRetry;
                                    retryButton.Width = buttonWidth;
                                    retryButton.Height = buttonHeight;
                                    retryButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    retryButton.Left = (frm.ClientSize.Width - buttonWidth) / 2;
                                    retryButton.Name = "retryButton";
                                    if (retryButton.Left + retryButton.Width > maxWidth) maxWidth = retryButton.Left + retryButton.Width;

                                    Button abortButton = new Button();
                                    buttons.Add(abortButton);
                                    abortButton.Parent = frm;
                                    abortButton.DialogResult = DialogResult.Abort;
                                    abortButton.Text = buttonTextAbort;
                                    abortButton.Width = buttonWidth;
                                    abortButton.Height = buttonHeight;
                                    abortButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    abortButton.Left = retryButton.Left - abortButton.Width - buttonXOffset;
                                    abortButton.Name = "abortButton";
                                    if (abortButton.Left + abortButton.Width > maxWidth) maxWidth = abortButton.Left + abortButton.Width;

                                    Button ignoreButton = new Button();
                                    buttons.Add(ignoreButton);
                                    ignoreButton.Parent = frm;
                                    ignoreButton.DialogResult = DialogResult.Ignore;
                                    ignoreButton.Text = buttonTextIgnore;
                                    ignoreButton.Width = buttonWidth;
                                    ignoreButton.Height = buttonHeight;
                                    ignoreButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    ignoreButton.Left = retryButton.Left + ignoreButton.Width + buttonXOffset;
                                    ignoreButton.Name = "ignoreButton";
                                    if (ignoreButton.Left + ignoreButton.Width > maxWidth) maxWidth = ignoreButton.Left + ignoreButton.Width;
                                    break;

                                case MessageBoxButtons.OKCancel:
                                    okButton = new Button();
                                    buttons.Add(okButton);
                                    okButton.Parent = frm;
                                    okButton.DialogResult = DialogResult.OK;
                                    okButton.Text = buttonTextOK;
                                    okButton.Width = buttonWidth;
                                    okButton.Height = buttonHeight;
                                    okButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    // The two buttons sit either side of the centre line.
                                    // buttonXOffset/2 is integer division, so with 7 the gap is 6:
                                    // with client width 760, OK is at 287 and Cancel at 383.
                                    okButton.Left = frm.ClientSize.Width / 2 - buttonXOffset / 2 - buttonWidth;
                                    okButton.Name = "okButton";
                                    if (okButton.Left + okButton.Width > maxWidth) maxWidth = okButton.Left + okButton.Width;

                                    Button cancelButton = new Button();
                                    buttons.Add(cancelButton);
                                    cancelButton.Parent = frm;
                                    cancelButton.DialogResult = DialogResult.Cancel;
                                    cancelButton.Text = buttonTextCancel;
                                    cancelButton.Width = buttonWidth;
                                    cancelButton.Height = buttonHeight;
                                    cancelButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    cancelButton.Left = frm.ClientSize.Width / 2 + buttonXOffset / 2;
                                    cancelButton.Name = "cancelButton";
                                    if (cancelButton.Left + cancelButton.Width > maxWidth) maxWidth = cancelButton.Left + cancelButton.Width;
                                    break;

                                case MessageBoxButtons.RetryCancel:
                                    retryButton = new Button();
                                    buttons.Add(retryButton);
                                    retryButton.Parent = frm;
                                    retryButton.DialogResult = DialogResult.Retry;
                                    retryButton.Text = buttonTextRetry;
                                    retryButton.Width = buttonWidth;
                                    retryButton.Height = buttonHeight;
                                    retryButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    retryButton.Left = frm.ClientSize.Width / 2 - buttonXOffset / 2 - buttonWidth;
                                    retryButton.Name = "retryButton";
                                    if (retryButton.Left + retryButton.Width > maxWidth) maxWidth = retryButton.Left + retryButton.Width;

                                    cancelButton = new Button();
                                    buttons.Add(cancelButton);
                                    cancelButton.Parent = frm;
                                    cancelButton.DialogResult = DialogResult.Cancel;
                                    cancelButton.Text = buttonTextCancel;
                                    cancelButton.Width = buttonWidth;
                                    cancelButton.Height = buttonHeight;
                                    cancelButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    cancelButton.Left = frm.ClientSize.Width / 2 + buttonXOffset / 2;
                                    cancelButton.Name = "cancelButton";
                                    if (cancelButton.Left + cancelButton.Width > maxWidth) maxWidth = cancelButton.Left + cancelButton.Width;
                                    break;

                                case MessageBoxButtons.YesNo:
                                    Button yesButton = new Button();
                                    buttons.Add(yesButton);
                                    yesButton.Parent = frm;
                                    yesButton.DialogResult = DialogResult.Yes;
                                    yesButton.Text = buttonTextYes;
                                    yesButton.Width = buttonWidth;
                                    yesButton.Height = buttonHeight;
                                    yesButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    yesButton.Left = frm.ClientSize.Width / 2 - buttonXOffset / 2 - buttonWidth;
                                    yesButton.Name = "yesButton";
                                    if (yesButton.Left + yesButton.Width > maxWidth) maxWidth = yesButton.Left + yesButton.Width;

                                    Button noButton = new Button();
                                    buttons.Add(noButton);
                                    noButton.Parent = frm;
                                    noButton.DialogResult = DialogResult.No;
                                    noButton.Text = buttonTextNo;
                                    noButton.Width = buttonWidth;
                                    noButton.Height = buttonHeight;
                                    noButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    noButton.Left = frm.ClientSize.Width / 2 + buttonXOffset / 2;
                                    noButton.Name = "noButton";
                                    if (noButton.Left + noButton.Width > maxWidth) maxWidth = noButton.Left + noButton.Width;
                                    break;

                                // AdjustButtonSize runs before each Left is computed, so positions
                                // use the widened widths. No is centred on buttonWidth, Yes is
                                // placed its own width plus a gap to the left, and Cancel starts
                                // No's width plus a gap to the right.
                                case MessageBoxButtons.YesNoCancel:
                                    yesButton = new Button();
                                    buttons.Add(yesButton);
                                    yesButton.Parent = frm;
                                    yesButton.DialogResult = DialogResult.Yes;
                                    yesButton.Text = buttonTextYes;
                                    yesButton.Width = buttonWidth;
                                    yesButton.Height = buttonHeight;
                                    AdjustButtonSize(yesButton);
                                    yesButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    yesButton.Left = (frm.ClientSize.Width - buttonWidth) / 2 - yesButton.Width - buttonXOffset;
                                    yesButton.Name = "yesButton";
                                    yesButton.Enabled = _ButtonYesEnabled;
                                    if (yesButton.Left + yesButton.Width > maxWidth) maxWidth = yesButton.Left + yesButton.Width;

                                    noButton = new Button();
                                    buttons.Add(noButton);
                                    noButton.Parent = frm;
                                    noButton.DialogResult = DialogResult.No;
                                    noButton.Text = buttonTextNo;
                                    noButton.Width = buttonWidth;
                                    noButton.Height = buttonHeight;
                                    AdjustButtonSize(noButton);
                                    noButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    noButton.Left = (frm.ClientSize.Width - buttonWidth) / 2;
                                    noButton.Name = "noButton";
                                    noButton.Enabled = _ButtonNoEnabled;
                                    if (noButton.Left + noButton.Width > maxWidth) maxWidth = noButton.Left + noButton.Width;

                                    cancelButton = new Button();
                                    buttons.Add(cancelButton);
                                    cancelButton.Parent = frm;
                                    cancelButton.DialogResult = DialogResult.Cancel;
                                    cancelButton.Text = buttonTextCancel;
                                    cancelButton.Width = buttonWidth;
                                    cancelButton.Height = buttonHeight;
                                    AdjustButtonSize(cancelButton);
                                    cancelButton.Top = frm.ClientSize.Height - buttonHeight - buttonYOffset;
                                    cancelButton.Left = noButton.Left + noButton.Width + buttonXOffset;
                                    cancelButton.Name = "cancelButton";
                                    if (cancelButton.Left + cancelButton.Width > maxWidth) maxWidth = cancelButton.Left + cancelButton.Width;
                                    break;
                            }

                            // Adds a right margin equal to the gap, then widens the form if the
                            // button row would pass its edge.
                            maxWidth += buttonXOffset;
                            if (frm.Width < maxWidth)
                                frm.Width = maxWidth;

                            // Widest rendered line of the HTML text, used to pull a wide form in
                            // around short messages.
                            int maxLineWidth = (int)label.MaxLineWidth;

                            // The form shrinks to the wider of text and buttons plus 40, and the
                            // buttons shift by half the difference to stay near the centre. For
                            // OKCancel at width 768 with a 300-pixel text: the right edge is 473,
                            // plus 7 gives 480, plus 40 gives 520. The shift is (520-768)/2 =
                            // -124, so OK moves to 163 and Cancel to 259.
                            int calculatedWidth = Math.Max(maxLineWidth, maxWidth) + 40;
                            if (frm.Width > calculatedWidth)
                            {
                                int shiftX = ((calculatedWidth - frm.Width) / 2);
                                moveButtons(buttons, shiftX);
                                frm.Width = calculatedWidth;
                            }

                            //Pokud se jedná o checkbox, a šířka formu je menší než 360, zavolá se refresh
                            //Toto mě donutilo udělat buggu s kontrolou rozkouskování slov v ERC. I tak to občas vyskočí
                            if (showCheckBox)
                            {
                                //kontrola
                                if (checkBox.Top < (frm.ClientSize.Height - buttonHeight - buttonYOffset) + buttonHeight)
                                {
                                    // The buttons' bottom edge is ClientSize.Height -
                                    // buttonYOffset. If the docked checkbox starts above that line
                                    // it overlaps the row, so the form grows by the checkbox
                                    // height.
                                    frm.Height += checkBox.Height;
                                }
                            }


                            DialogResult result = frm.ShowDialog();
                            // Copied after ShowDialog returns, because the checkbox is disposed in
                            // the finally block below.
                            checkBoxChecked = CheckBoxChecked;
                            return result;
                            #endregion Buttons
                        }
                        finally
                        {
                            // Nulling the field means the next call without a checkbox does not
                            // see a disposed control from an earlier call.
                            label.Dispose();
                            if (checkBox != null)
                            {
                                checkBox.Dispose();
                                checkBox = null;
                            }
                            
                        }
                    }
                }
                finally
                {
                    // As in the other Show, the timer is released whenever this call ends.
                    if (timer != null)
                        timer.Dispose();
                    
                    frm.Dispose();
                }
            }
        }

        /// <summary>
        /// A negative shiftX moves the buttons left, as the narrowing step in Show passes. A null
        /// list is ignored.
        /// </summary>
        private void moveButtons(List<Button> buttons, int shiftX)
        {
            if (buttons == null)
                return;

            foreach (Button btn in buttons)
            {
                btn.Left += shiftX;
            }
        }

        /// <summary>
        /// Obsluha checkboxu (nezobrazovat příště tuto zprávu).
        /// </summary>
        void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on each toggle, so the property holds the final state when ShowDialog returns.
            CheckBoxChecked = (sender as CheckBox).Checked;
        }

        /// <summary>
        /// KeyPreview is true, so the form sees keys before the focused control. Escape sets
        /// Cancel, which closes the modal form.
        /// </summary>
        void dialogForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                (sender as Form).DialogResult = DialogResult.Cancel;
            else
            {
                // Takes the first & in each enabled button's caption and compares the letter after
                // it with the key. For "&Ano" the upper code is 65 and the lower 97. Pressing A
                // gives KeyValue 65, so the form closes with that button's DialogResult. The loop
                // stops at the first match.
                foreach (Control c in (sender as Form).Controls)
                {
                    if (c is Button && c.Enabled)
                        if ((c as Button).Text.IndexOf("&") > -1)
                        {
                            int charAtPosition = (c as Button).Text.IndexOf("&");
                            int charCodeUpper = (c as Button).Text[charAtPosition + 1].ToString().ToUpper()[0];
                            int charCodeLower = (c as Button).Text[charAtPosition + 1].ToString().ToLower()[0];
                            if (e.KeyValue == charCodeUpper || e.KeyValue == charCodeLower)
                            {
                                (sender as Form).DialogResult = (c as Button).DialogResult;
                                break;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Focuses the default button once the form is visible. The default is the non-affirmative
        /// choice where the set has one: Cancel, No or Abort. It then starts the countdown when a
        /// timer and a matching button exist.
        /// </summary>
        void dialogForm_Shown(object sender, EventArgs e)
        {
            Control[] control = null;
            // Each chosen button is the non-affirmative choice of its set, so a stray Enter press
            // does not confirm.
            switch ((MessageBoxButtons)(sender as Form).Tag)
            {
                default:
                    control = (sender as Form).Controls.Find("okButton", true);
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    control = (sender as Form).Controls.Find("abortButton", true);
                    break;

                case MessageBoxButtons.OKCancel:
                    control = (sender as Form).Controls.Find("cancelButton", true);
                    break;

                case MessageBoxButtons.RetryCancel:
                    control = (sender as Form).Controls.Find("cancelButton", true);
                    break;

                case MessageBoxButtons.YesNo:
                    control = (sender as Form).Controls.Find("noButton", true);
                    break;

                case MessageBoxButtons.YesNoCancel:
                    control = (sender as Form).Controls.Find("cancelButton", true);
                    break;
            }
            // Controls.Find returns an empty array when no control has that name, so the length
            // check keeps the focus call safe.
            if (control != null && control.Length > 0)
                (control[0] as Button).Focus();

            if (timer != null)
            {
                // Every button whose DialogResult matches is visited, and the last one found ends
                // up as timeOutButton.
                foreach (Control c in (sender as Form).Controls)
                    if (c is Button)
                        if ((c as Button).DialogResult == timeOutButtonDialogResult)
                        {
                            timeOutButtonOriginalText = (c as Button).Text;
                            timeOutButton = (c as Button);
                            // Called with a null sender so the caption shows the full count at
                            // once, without a decrement, before the first real tick.
                            timer_Tick(null, null);
                        }

                // The countdown runs only if some button matched. Otherwise the timer stays off
                // and the dialog waits for the user.
                timer.Enabled = timeOutButton != null;
            }
        }

        void dialogForm_Paint(object sender, PaintEventArgs e)
        {
            // Gradient Brush for solid background
            e.Graphics.FillRectangle(new LinearGradientBrush((sender as Form).ClientRectangle, SystemColors.ControlLightLight, SystemColors.ControlLight, 90f), (sender as Form).ClientRectangle);

            Icon icon = null;
            // A set MessageBoxIcon takes priority and is mapped to the matching system icon. Only
            // when it is None is the instance's own Icon considered.
            if (!messageBoxIcon.Equals(MessageBoxIcon.None))
            {
                switch (messageBoxIcon)
                {
                    case MessageBoxIcon.Hand: // .Error, .Stop
                        icon = System.Drawing.Icon.FromHandle(SystemIcons.Error.Handle);
                        break;

                    case MessageBoxIcon.Asterisk: // .Information
                        icon = System.Drawing.Icon.FromHandle(SystemIcons.Information.Handle);
                        break;

                    case MessageBoxIcon.Question:
                        icon = System.Drawing.Icon.FromHandle(SystemIcons.Question.Handle);
                        break;

                    case MessageBoxIcon.Exclamation: // .Warning
                        icon = System.Drawing.Icon.FromHandle(SystemIcons.Warning.Handle);
                        break;
                }
            }
            else
            {
                // The same 16-pixel rule as the LeftIndent choice in Show, so a small icon is
                // never drawn over unindented text.
                if (Icon != null && Icon.Width > 16)
                    icon = Icon;
            }

            // The handler gets the chosen icon, which may be null, and can replace it or set it to
            // null. Show also gives the text the 32-pixel indent whenever a handler is attached.
            if (OnIconDraw != null)
            {
                OnIconDrawArguments Args = new OnIconDrawArguments(icon);
                OnIconDraw(this, Args);
                icon = Args.Icon;
            }

            // Icon
            if (icon != null)
                e.Graphics.DrawIcon(icon, messageBoxIconPosition.X, messageBoxIconPosition.Y);
        }

        #region IDisposable implementation

        /// <summary>
        /// Releases only the countdown timer. Forms, labels and buttons are disposed inside each
        /// Show call.
        /// </summary>
        public void Dispose()
        {
            if (timer != null)
                timer.Dispose();
        }

        #endregion IDisposable implementation
    }
}
