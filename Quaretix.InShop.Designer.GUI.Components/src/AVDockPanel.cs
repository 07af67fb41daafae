/*
 * Implements a docked panel with a header strip, a pin button and a close button, and the user can
 * resize it by dragging a 3-pixel strip on the side that faces the form's interior. The Dock
 * setter places that strip through Padding. OnMouseDown sets sizing when a left press lands inside
 * it, OnMouseMove resizes while sizing stays true, and OnMouseUp clears it. A mouse-activate
 * message marks the panel Active and raises OnActivate. Leaving the panel, losing focus or
 * hovering a placed child restarts a 2-second timer, and the timer deactivates the panel once the
 * pointer is outside. Escape deactivates it at once unless it is pinned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
	public class AVDockPanel : Panel
	{
		/// <summary>
		/// Width in pixels of the drag strip, checked in both OnMouseDown and OnMouseMove. It
		/// matches the literal 3 used for the paddings in the Dock setter.
		/// </summary>
		private static readonly int PADDING_WIDTH = 3;

		private AVDockPanelHeaderButton closeButton;
        private AVDockPanelHeaderButton pinButton;

		private AVDockPanelHeader header;

        /// <summary>
        /// Only stored and returned through RestoreSize; no code in this class resizes the panel
        /// from it.
        /// </summary>
        private int restoreSize = 0;

        /// <summary>
        /// Delegát pro událost HeaderClick
        /// </summary>
        /// <param name="sender"></param>
        public delegate void HeaderClick(Object sender);

        /// <summary>
        /// Událost pro kliknutí na hlavièku kotvy
        /// </summary>
        public event HeaderClick OnHeaderClick;

        /// <summary>
        /// Delegát pro událost pinování
        /// </summary>
        /// <param name="sender"></param>
        public delegate void PinButtonClick(Object sender);

        /// <summary>
        /// Událost pro kliknutí na toto tlaèítko
        /// </summary>
        public event PinButtonClick OnPinButtonClick;

        /// <summary>
        /// Delegát pro událost zavøení okna
        /// </summary>
        /// <param name="sender"></param>
        public delegate void CloseButtonClick(Object sender);

        /// <summary>
        /// Událost pro kliknutí na tlaèítko zavøení
        /// </summary>
        public event CloseButtonClick OnCloseButtonClick;

        private ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem tsMenuDock;
        /// <summary>
        /// Událost kliknutím na Zasunout MenuItem
        /// </summary>
        public event EventHandler OnDockClick;

        /// <summary>
        /// Delegát pro událost aktivace okna
        /// </summary>
        /// <param name="sender"></param>
        public delegate void Activate(Object sender);

        /// <summary>
        /// Událost pro aktivaci okna kontroly
        /// </summary>
        public event Activate OnActivate;

        /// <summary>
        /// Událost pro deaktivaci okna kontroly
        /// </summary>
        public event Activate OnDeactivate;

        /// <summary>
        /// Mirrored onto the header and both header buttons by the Active setter, so all of them
        /// show the same active or inactive look.
        /// </summary>
        private bool active = false;
		/// <summary>
		/// True from a left press inside the edge strip until the next mouse-up; while true, every
		/// mouse move resizes the panel.
		/// </summary>
		private bool sizing = false;
		private bool sliding = false;

        /// <summary>
        /// Zjištìní pinovací stav
        /// </summary>
		public bool Pinned
		{
			get
			{
				// The pin state is the pin button's Checked flag; the panel keeps no separate
				// copy.
				return pinButton.Checked;
			}
			set
			{
				// Only a real change is written, so CheckedChanged, which swaps the tooltip, and
				// the repaint do not run for repeated assignments.
				if (pinButton.Checked != value)
				{
					pinButton.Checked = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Lower limit for drag-resizing in pixels; Math.Max in OnMouseMove enforces it for every
		/// edge.
		/// </summary>
		private int minPanelSize = 50;

        /// <summary>
        /// minimální velikost okna kotvy
        /// </summary>
		public int MinPanelSize
		{
			get
			{
				return minPanelSize;
			}
			set
			{
				minPanelSize = value;
			}
		}

        /// <summary>
        /// velikost v rozbalenì kotvì
        /// </summary>
        public int RestoreSize
        {
            get
            {
                return restoreSize;
            }
            set
            {
                restoreSize = value;
            }
        }

		public override DockStyle Dock
		{
			get
			{

				return (DockStyle)base.Dock;
			}
			set
			{
				// The padding goes on the side facing the form's interior, and that side becomes
				// the drag strip. For example, DockStyle.Left gives Padding.Right = 3, which
				// matches the X >= ClientSize.Width - 3 test in OnMouseDown. Fill and None get no
				// strip.
				base.Dock = value;
				if (value == DockStyle.Fill || value == DockStyle.None)
					this.Padding = new Padding(0,0,0,0);
				else if (value == DockStyle.Bottom)
					this.Padding = new Padding(0,3,0,0);
				else if (value == DockStyle.Left)
					this.Padding = new Padding(0,0,3,0);
				else if (value == DockStyle.Right)
					this.Padding = new Padding(3,0,0,0);
				else if (value == DockStyle.Top)
					this.Padding = new Padding(0,0,0,3);
				// Header and buttons are laid out again because the padding just changed. With a
				// client width of 200 and Left dock, the header gets width 200 - 3 - 1 = 196, and
				// the close button's left edge is 200 - its width - 3 - 2.
				header.Width = this.ClientSize.Width - this.Padding.Right - 1;
				header.Left = this.Padding.Left;
				closeButton.Left = this.ClientSize.Width - closeButton.Width - this.Padding.Right - 2;
				this.pinButton.Left = this.ClientSize.Width - closeButton.Width - pinButton.Width - this.Padding.Right - 2;
			}
		}

		public bool Sliding
		{
			get
			{
				return sliding;
			}
			set
			{
				sliding = value;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.Cursor = Cursors.Default;
		    // A leave event also arrives when the pointer moves onto a child control. While the
		    // pointer is still within the client area, the leave is ignored and the timer keeps
		    // running as it was.
		    if (isMouseIn()) return;

            base.OnMouseLeave(e);
            restartHoveringTimer();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			this.Cursor = Cursors.Default;
			base.OnMouseEnter(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// The cursor shows a split arrow only over the drag strip of the current edge. Fill
			// and None always keep the default cursor.
			switch (Dock)
			{
				case DockStyle.None:
					if (this.Cursor != Cursors.Default)
						this.Cursor = Cursors.Default;
					break;
				case DockStyle.Fill:
					if (this.Cursor != Cursors.Default)
						this.Cursor = Cursors.Default;
					break;
				case DockStyle.Bottom:
					if (e.Y <= PADDING_WIDTH)
					{
						if (this.Cursor != Cursors.HSplit)
							this.Cursor = Cursors.HSplit;
					}
					else
					{
						if (this.Cursor != Cursors.Default)
							this.Cursor = Cursors.Default;
					}
					if (sizing)
						this.Height = Math.Max(this.Height - e.Y, minPanelSize);
					break;
				case DockStyle.Top:
					if (e.Y >= this.ClientSize.Height - PADDING_WIDTH)
					{
						if (this.Cursor != Cursors.HSplit)
							this.Cursor = Cursors.HSplit;
					}
					else
					{
						if (this.Cursor != Cursors.Default)
							this.Cursor = Cursors.Default;
					}
					if (sizing)
						this.Height = Math.Max(e.Y + PADDING_WIDTH, minPanelSize);
					break;
				case DockStyle.Left:
					if (e.X >= this.ClientSize.Width - PADDING_WIDTH)
					{
						if (this.Cursor != Cursors.VSplit)
							this.Cursor = Cursors.VSplit;
					}
					else
					{
						if (this.Cursor != Cursors.Default)
							this.Cursor = Cursors.Default;
					}
					if (sizing)
						this.Width = Math.Max(e.X + PADDING_WIDTH, minPanelSize);
					break;
				case DockStyle.Right:
					if (e.X <= PADDING_WIDTH)
					{
						if (this.Cursor != Cursors.VSplit)
							this.Cursor = Cursors.VSplit;
					}
					else
					{
						if (this.Cursor != Cursors.Default)
							this.Cursor = Cursors.Default;
					}
					if (sizing)
						this.Width = Math.Max(this.Width - e.X, minPanelSize);
					break;
			}
			base.OnMouseMove(e);
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize (eventargs);
			// The header is null only while the base constructor runs, when early resizes can
			// arrive before the header exists.
			if (header != null)
				header.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (sizing)
				sizing = false;
			base.OnMouseUp (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A drag starts only with the left button and only when no drag is already under way.
			// Fill and None have no case here, so sizing stays false for them.
			if (e.Button == MouseButtons.Left && !sizing)
			{
				switch (Dock)
				{
					case DockStyle.Bottom:
						sizing = e.Y <= PADDING_WIDTH;
						break;
					case DockStyle.Top:
						sizing = e.Y >= this.ClientSize.Height - PADDING_WIDTH;
						break;
					case DockStyle.Left:
						sizing = e.X >= this.ClientSize.Width - PADDING_WIDTH;
						break;
					case DockStyle.Right:
						sizing = e.X <= PADDING_WIDTH;
						break;
				}
			}
			base.OnMouseDown (e);
		}


		private void closeButton_Click(object sender,EventArgs e)
		{
            // All three header-level clicks raise OnHeaderClick before their specific event, so a
            // subscriber to OnHeaderClick sees every click on the header area.
            if (OnHeaderClick != null)
                OnHeaderClick(this);
            if (OnCloseButtonClick != null)
                OnCloseButtonClick(this);
		}

		private void pinButton_Click(object sender,EventArgs args)
		{
            if (OnHeaderClick != null)
                OnHeaderClick(this);
            if (OnPinButtonClick != null)
                OnPinButtonClick(this);
		}

		private void header_Click(object sender,EventArgs e)
		{
            if (OnHeaderClick != null)
                OnHeaderClick(this);
		}

		protected override void WndProc(ref Message m)
		{
			// A mouse activation anywhere in the panel's window turns the panel active and
			// notifies subscribers. The message is still passed on to base.WndProc.
			if (m.Msg == 0x21) // WM_MOUSEACTIVATE
			{
                Active = true;

                if (OnActivate != null)
                    OnActivate(this);
			}
			base.WndProc (ref m);
		}
       
    /// <summary>
    /// Indikátor aktivity tohoto okna
    /// </summary>
		public bool Active
		{
			get
			{
				return active;
			}
			set
			{
				// Only a real change is propagated. The null checks cover assignments made before
				// the constructor has created the header and buttons.
				if (active != value)
				{
					active = value;
					if (pinButton != null)
						pinButton.Active = active;
					if (closeButton != null)
						closeButton.Active = active;
					if (header != null)
						header.Active = active;
					Invalidate();
				}
			}
		}
        /// <summary>
        /// Resolved from a system colour name. Like the other colour setters below, it repaints
        /// only when the value actually changes.
        /// </summary>
        Color activeColor = Color.FromName("ActiveCaption");
		public Color ActiveColor
		{
			get
			{
				return activeColor;

			}
			set
			{
				if (activeColor != value)
				{
					activeColor = value;
					this.Invalidate();
				}
			}
		}
        Color inactiveColor = Color.FromName("InactiveCaption");
		public Color InactiveColor
		{
			get
			{
				return inactiveColor;

			}
			set
			{
				if (inactiveColor != value)
				{
					inactiveColor = value;
					this.Invalidate();
				}
			}
		}
        Color activeTextColor = System.Drawing.Color.FromName("ActiveCaptionText");
		public Color ActiveTextColor
		{
			get
			{
				return activeTextColor;

			}
			set
			{
				if (activeTextColor != value)
				{
					activeTextColor = value;
					this.Invalidate();
				}
			}
		}
        Color inactiveTextColor = System.Drawing.Color.FromName("InactiveCaptionText");
		public Color InactiveTextColor
		{
			get
			{
				return inactiveTextColor;

			}
			set
			{
				if (inactiveTextColor != value)
				{
					inactiveTextColor = value;
					this.Invalidate();
				}
			}
		}
        Color hottrackColor = System.Drawing.Color.FromName("MenuHighlight");
		public Color HottrackColor
		{
			get
			{
				return hottrackColor;
			}
			set
			{
				if (hottrackColor != value)
				{
					hottrackColor = value;
					this.Invalidate();
				}
			}
		}

        [System.ComponentModel.Description("Text")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        public override string Text
        {
            get
            {
                // The caption lives in the header, so reading or writing Text requires the header
                // to exist, which the constructor guarantees.
                return this.header.Text;
            }
            set
            {
                this.header.Text = value;
            }
        }

        /// <summary>
        /// Hlavièka s názvem panelu
        /// </summary>
        public AVDockPanelHeader Header
        {
            get { return header; }
        }

        /// <summary>
        /// vloží user control na plochu kotvy
        /// </summary>
        /// <param name="userControl"></param>
		public void PlaceControl(UserControl userControl)
		{
			// The control becomes a child of this panel, and its whole subtree is wired for hover.
			// Controls added to that user control later are not wired, because the walk runs only
			// once.
			userControl.Parent = this;
            assignMouseHover(userControl);
		}

        private void assignMouseHover(Control control)
        {
            // The walk is recursive, so hovering any descendant, however deep, restarts the
            // deactivation countdown.
            control.MouseHover += new EventHandler(childControl_MouseHover);
            foreach (Control child in control.Controls)
            {
                assignMouseHover(child);
            }
        }

        void childControl_MouseHover(object sender, EventArgs e)
        {
            restartHoveringTimer();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // Hovering the panel's own surface stops the countdown. The interval is set back to
            // 2000 ms so the next restart uses the full delay.
            this._hoverTimer.Enabled = false;
            this._hoverTimer.Interval = 2000;
        }

        Timer _hoverTimer = new Timer();

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _hoverTimer.Enabled = false;
        }

        private void restartHoveringTimer()
        {
            // Switching Enabled off and then on restarts the countdown from the full interval
            // instead of continuing the old one.
            _hoverTimer.Enabled = false;
            _hoverTimer.Enabled = true;
        }

        private bool isMouseIn()
        {
            try
            {
                // The pointer's screen position is converted to client coordinates. Any exception
                // counts as outside, so a pending tick then deactivates the panel.
                return this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition));
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            restartHoveringTimer();
        }

        private void _hoverTimer_Tick(object sender, EventArgs e)
        {
            // While the pointer is still over the panel, the countdown restarts. The panel
            // deactivates only after a full interval spent outside it.
            if (isMouseIn())
            {
                restartHoveringTimer();
            }
            else
            {
                this.Active = false;
                _hoverTimer.Enabled = false;
                if (this.OnDeactivate != null)
                {
                    this.OnDeactivate(this);
                }
            }
        }

        public AVDockPanel()
            : base()
		{
            // InitializeComponent must run first, because the header's context menu and the
            // tsMenuDock click handler below use the objects it creates.
            this.DoubleBuffered = true;
            this.InitializeComponent();
			header = new AVDockPanelHeader();
			header.Parent = this;
			header.Left = PADDING_WIDTH;
			header.Width = this.ClientSize.Width;
            header.ContextMenuStrip = this.contextMenuStrip1;
            this.tsMenuDock.Click += new EventHandler(tsMenuDock_Click);

            this.pinButton = new AVDockPanelHeaderButton();
            this.pinButton.Parent = header;
            // Both buttons are parented to the header and anchored top-right, so they follow the
            // header's right edge when the Dock setter or a resize changes its width.
            pinButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pinButton.ButtonType = AVDockPanelHeaderButtonType.PinButton;
            pinButton.Click +=new EventHandler(pinButton_Click);
            pinButton.CheckedChanged += new EventHandler(pinButton_CheckedChanged);

			closeButton = new AVDockPanelHeaderButton();
			closeButton.Parent = header;
			closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			closeButton.ButtonType = AVDockPanelHeaderButtonType.CloseButton;
			closeButton.Active = true;
            closeButton.Click += new EventHandler(closeButton_Click);

			closeButton.Left = this.ClientSize.Width - closeButton.Width;
            pinButton.Left = this.ClientSize.Width - closeButton.Width - pinButton.Width - 2;

            this.pinButton.Active = true;

			header.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			header.Click +=new EventHandler(header_Click);
			// The buttons are stretched to the header's height so they fill the whole strip.
			closeButton.Height = header.ClientSize.Height;
            this.pinButton.Height = header.ClientSize.Height;


            // This is the deactivation delay in milliseconds. OnMouseHover sets the same value
            // again.
            this._hoverTimer.Interval = 2000;
            _hoverTimer.Tick += new EventHandler(_hoverTimer_Tick);

            this.VisibleChanged += new EventHandler(AVDockPanel_VisibleChanged);
		}

        void AVDockPanel_VisibleChanged(object sender, EventArgs e)
        {
            // The "Zasunout" menu item, including its Ctrl+F6 shortcut, is available only while
            // the panel is visible.
            tsMenuDock.Enabled = Visible;
        }

        void tsMenuDock_Click(object sender, EventArgs e)
        {
            if (OnDockClick != null)
            {
                OnDockClick(this, e);
            }
        }

        void pinButton_CheckedChanged(object sender, EventArgs e)
        {
            // These tooltip strings are null until PinButtonCheckedToolTip and
            // PinButtonUnCheckedToolTip are set, and they are applied only when the pin state
            // changes.
            if (pinButton.Checked)
                pinButton.ToolTipText = PinButtonCheckedToolTip;
            else
                pinButton.ToolTipText = PinButtonUnCheckedToolTip;
        }


        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs e = null;
            // The three ids excluded here are the same three whose pending copies
            // RemovePendingMessages drains. For every other key message, a KeyEventArgs is built
            // from the key code in WParam combined with the current modifier keys. Only ids 256
            // and 260 reach TrappedKeyDown.
            if (m.Msg != 258 && m.Msg != 262 && m.Msg != 646)
            {
                e = new KeyEventArgs((Keys)((int)(long)m.WParam) | ModifierKeys);
                if (m.Msg == 256 || m.Msg == 260)
                {
                    this.TrappedKeyDown(e);
                }


                // When a key press is suppressed, queued follow-up messages of those three ids are
                // removed for this window, so no character input arrives after the Escape has been
                // consumed.
                if (e.SuppressKeyPress)
                {
                    this.RemovePendingMessages(258, 258);
                    this.RemovePendingMessages(262, 262);
                    this.RemovePendingMessages(646, 646);
                }
                if (e.Handled)
                {
                    // Returning true ends preview processing for this message; unhandled messages
                    // go on to the base implementation.
                    return e.Handled;
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!this.IsDisposed)
            {
                MSG mSG = new MSG();
                IntPtr hWnd = this.Handle;
                // PeekMessage is called with the remove flag (1) repeatedly until no message in
                // the range is left for this window. Reading Handle here can create the window
                // handle if it does not exist yet.
                while (PeekMessage(ref mSG, new System.Runtime.InteropServices.HandleRef(this, hWnd), msgMin, msgMax, 1)) { }
            }
        }

        /// <summary>
        /// The field order mirrors the Win32 MSG structure, which PeekMessage fills in by
        /// reference.
        /// </summary>
        private struct MSG
        {
            // Fields
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage(ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

        private void TrappedKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // A pinned panel ignores Escape. An unpinned one deactivates just as the timer
                // tick does, and the key is marked handled so it goes no further.
                if (!pinButton.Checked)
                {
                    Active = false;
                    _hoverTimer.Enabled = false;
                    if (OnDeactivate != null)
                    {
                        OnDeactivate(this);
                    }
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Tlaèítko zavøení kotvy v tabulce
        /// </summary>
        public AVDockPanelHeaderButton CloseButton
        {
            get { return closeButton; }
        }

        /// <summary>
        /// Pinovací tlaèítko v tabulce
        /// </summary>
        public AVDockPanelHeaderButton PinButton
        {
            get { return pinButton; }
        }

        /// <summary>
        /// Builds the context menu shown on the header, which has a single "Zasunout" item with a
        /// Ctrl+F6 shortcut whose click raises OnDockClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuDock = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuDock});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(171, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsMenuDock
            // 
            this.tsMenuDock.Name = "tsMenuDock";
            this.tsMenuDock.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F6 | System.Windows.Forms.Keys.Control)));
            this.tsMenuDock.Size = new System.Drawing.Size(170, 22);
            this.tsMenuDock.Text = "Zasunout";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        string toolTipCheckedPin = null;
        string toolTipUncheckedPin = null;
        /// <summary>
        /// Tolltip pro pripnuté okno
        /// </summary>
        public string PinButtonCheckedToolTip
        {
            get { return toolTipCheckedPin; }
            set { toolTipCheckedPin = value; }
        }

        /// <summary>
        /// Tolltip pro odepnuté okno
        /// </summary>

        public string PinButtonUnCheckedToolTip
        {
            get { return toolTipUncheckedPin; }
            set { toolTipUncheckedPin = value; }
        }

        /// <summary>
        /// Tolltip pro tlaèítko zavøení
        /// </summary>

        public string CloseButtonToolTip
        {
            // Unlike the pin tooltips, this one is stored directly on the close button and takes
            // effect immediately.
            get { return closeButton.ToolTipText; }
            set { closeButton.ToolTipText = value; }
        }
	}
}
