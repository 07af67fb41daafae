/*
 * Draws a strip of custom-shaped tabs along one edge of a user control and manages which tab is
 * selected, without hosting any pages of its own. AddTab measures each tab's text and appends both
 * the tab and a matching item to a drop-down menu. OnPaint lays out the tabs that fit, starting at
 * firstTabIndex, and records the last visible one in lastTabIndex. PaintTab builds and caches each
 * tab's outline path. Mouse clicks and menu picks are hit-tested against those cached paths and
 * both go through SelectTab. SelectTab scrolls the strip when needed, and cached paths are
 * discarded whenever the geometry changes so the next paint rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Funtions same as TabControl
	/// separate tab funtionality - build your tabs
	/// </summary>
	public class AVTabControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Handlers receive the index of the tab about to be selected and can veto the change by
        /// clearing CanChangeTab on the arguments.
        /// </summary>
        public delegate void TabChanging(object sender, OnTabChangingEventArgs args);
		public event TabChanging OnTabChanging;

        /// <summary>
        /// Raised after the selection has changed and the control has been invalidated; the
        /// EventArgs passed is null.
        /// </summary>
        public event EventHandler OnTabChanged;

        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Small button at the far end of the strip that opens the menu listing the tabs; OnPaint
		/// shows it only while some tabs are scrolled out of view.
		/// </summary>
		private MenuButton menuButton;
		/// <summary>
		/// Holds one item per tab, added in the same order as the tabs, with each item's Tag
		/// referencing its AVTab.
		/// </summary>
		private ContextMenuStrip menu;
		private ImageList imageList;
        private ToolTip toolTip;

        /// <summary>
        /// Each tab caches its measured TabWidth and, after being painted, a GraphicsPath that is
        /// used for both filling and hit-testing.
        /// </summary>
        private List<AVTab> tabs = new List<AVTab>();
        /// <summary>
        /// Index into tabs, or -1 while nothing is selected.
        /// </summary>
        private int selectedTab = -1;

        //colors
        private Color selectedTabColor = Color.FromName("Window");

        private Color tabColorGradientStart = Color.FromName("ControlLightLight");
        private Color tabColorGradientEnd = Color.FromName("ControlLight");

        private Color tabFrameColor = Color.Gray;
        private Color selectedTextColor = Color.Navy;

        /// <summary>
        /// Added to each tab's measured width when the tab is created; a negative value makes
        /// neighbouring shapes overlap, e.g. -4 overlaps each pair by 4 pixels.
        /// </summary>
        int tabSpacing = -4;
        /// <summary>
        /// Space kept free at the end of the strip for the menu button; tabs that would reach into
        /// it are not drawn.
        /// </summary>
        int menuButtonsWidth = 25;

        /// <summary>
        /// Index of the first tab drawn; SelectTab changes it to scroll the strip.
        /// </summary>
        int firstTabIndex = 0;
        /// <summary>
        /// Index of the last tab that fit during the most recent paint; it starts at int.MaxValue
        /// so that, before the first paint, SelectTab treats every index as visible and never
        /// scrolls.
        /// </summary>
        int lastTabIndex = int.MaxValue;

        bool drawImagesOnTabs = true;

        string menuButtonToolTip = "Zobrazí všechny záložky";

        bool showOnlyInvisibleTabsInMenuStrip = false;

        TabPosition tabPosition = TabPosition.Top;

		#region constructor & destructor
		/// <summary>
		/// The menu button starts in the top-right corner, anchored there; OnSizeChanged and the
		/// TabsPosition setter move it when the size or orientation changes.
		/// </summary>
		public AVTabControl()
        {
            InitializeComponent();

			// Double buffering avoids flicker, because every paint redraws all visible tabs.
			this.DoubleBuffered = true;
            this.Height = 20;

			menuButton = new MenuButton();
			menuButton.Width = 16;
            menuButton.Height = 16;
            menuButton.Top = 0;
            menuButton.Left = this.ClientSize.Width - menuButton.Width - 1;
			menuButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            menuButton.Parent = this;
			menuButton.Click += new EventHandler(menuButton_Click);

            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;

            toolTip.SetToolTip(menuButton, menuButtonToolTip);

			menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
        }
        #endregion

		#region events
        /// <summary>
        /// Looks up the clicked item's tab by reference and selects it through SelectTab, which
        /// also scrolls the strip if the tab is currently hidden.
        /// </summary>
        void menu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag != null)
            {
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i] == (AVTab)e.ClickedItem.Tag)
                    {
                        this.SelectTab(i);
                        return;
                    }
                }
            }
        }
        #endregion

        #region internals
        /// <summary>
        /// Ignores the current index and any index outside the list, so it cannot clear the
        /// selection. If no OnTabChanging handler vetoes the change, it moves the visible window as
        /// needed, updates selectedTab, repaints and raises OnTabChanged.
        /// </summary>
        private void SelectTab(int tabIndex)
        {
			if (tabIndex == selectedTab)
				return;
            if (tabIndex < 0 || tabIndex > tabs.Count - 1)
                return;

			bool canChangeTab = true;

			if (this.OnTabChanging != null)
			{
                OnTabChangingEventArgs args = new OnTabChangingEventArgs(tabIndex);
				this.OnTabChanging(this, args);

				canChangeTab = args.CanChangeTab;
			}

			if (canChangeTab)
			{
				// The previous selection's cached outline is dropped so that it gets rebuilt with
				// the unselected shape on the next paint.
				if (selectedTab > -1)
				{
                    if (tabs[selectedTab].TabGraphicsPath != null)
                    {
                        tabs[selectedTab].TabGraphicsPath.Dispose();
                        tabs[selectedTab].TabGraphicsPath = null;
                    }
				}

                // The target lies within the window measured at the last paint, so only the
                // selection moves.
                if (tabIndex >= firstTabIndex && tabIndex <= lastTabIndex)
                    //not move tabstrip
                    selectedTab = tabIndex;
                else
                {
                    //move tabstrip
                    if (tabIndex < firstTabIndex)
                    {
                        //move left
                        DisposeGraphicsPaths();

                        // Scrolling left simply makes the target the first visible tab.
                        firstTabIndex = tabIndex;
                        selectedTab = tabIndex;
                    }
                    else
                    {
                        //move right

                        int width = 0;
                        bool isTabFound = false;

                        // Scrolling right searches for the lowest first index whose run of tabs up
                        // to the target still fits. Example: with 175 pixels free (200 wide minus
                        // 25) and tabs 60 wide, selecting index 3 fits from i=3 and from i=2, but
                        // fails at i=1 because 180 is not below 175. That sets firstTabIndex to 2.
                        for (int i = tabIndex; i >= 0; i--)
                        {
                            //search last possible first visible tab index
                            width = 0;
                            for (int j = i; j <= tabIndex; j++)
                            {
                                // The free length runs along the width for Top/Bottom and along
                                // the height for Left/Right, minus the space kept for the menu
                                // button.
                                if (width + tabs[j].TabWidth < (TabsPosition == TabPosition.Top || TabsPosition == TabPosition.Bottom ? ClientSize.Width : ClientSize.Height) - menuButtonsWidth)
                                {
                                    width += tabs[j].TabWidth;
                                }
                                else
                                {
                                    isTabFound = true;
                                    break;
                                }
                            }

                            if (isTabFound)
                            {
                                DisposeGraphicsPaths();
                                
                                firstTabIndex = i + 1;
                                selectedTab = tabIndex;

                                break;
                            }
                        }

                        // Every tab from 0 up to the target fits, so the strip is scrolled back to
                        // the start.
                        if (!isTabFound)
                        {
                            DisposeGraphicsPaths();

                            firstTabIndex = 0;
                            selectedTab = tabIndex;
                        }
                    }
                }

				// The newly selected tab's outline is discarded so that PaintTab rebuilds it with
				// the selected shape.
				if (tabs[selectedTab].TabGraphicsPath != null)
				{
                    tabs[selectedTab].TabGraphicsPath.Dispose();
                    tabs[selectedTab].TabGraphicsPath = null;
				}

				this.Invalidate();

                if (this.OnTabChanged != null)
                    this.OnTabChanged(this, null);
            }
        }

        /// <summary>
        /// Relies on menu item i belonging to tab i, which holds because InternalAddTab appends to
        /// both lists together. It checks the selected tab's item and, if requested, hides the
        /// items whose tabs are currently visible in the strip.
        /// </summary>
        private void UpdateMenuStrip()
        {
            if (menu != null)
            {
                for (int i = 0; i < menu.Items.Count; i++)
                {
                    ((ToolStripMenuItem)menu.Items[i]).Checked = selectedTab > -1 && menu.Items[i].Tag == tabs[selectedTab];

                    if (showOnlyInvisibleTabsInMenuStrip)
                        menu.Items[i].Visible = i < firstTabIndex || i > lastTabIndex;
                    else
                        menu.Items[i].Visible = true;
                }
            }
        }
        #endregion

		#region menubutton
        /// <summary>
        /// Refreshes checks and visibility just before showing the menu directly below the button.
        /// </summary>
        private void menuButton_Click(object sender, EventArgs e)
        {
            if (menu != null)
            {
                UpdateMenuStrip();
                menu.Show(menuButton, 0, menuButton.Height);
            }
        }
		#endregion

		#region tabs
        public AVTab AddTab(string text)
        {
            return InternalAddTab(text, -1);
        }

        public AVTab AddTab(string text, int imageIndex)
        {
            return InternalAddTab(text, imageIndex);
        }

        /// <summary>
        /// Width is measured in bold because the selected tab draws its text in bold. Example: 50
        /// pixels of text with the default spacing of -4 gives 50+15-4 = 61, plus the image list
        /// width + 10 when an image is drawn. This width is stored once, so later changes to
        /// TabSpacing, TabsPosition or the image settings do not re-measure existing tabs.
        /// </summary>
        private AVTab InternalAddTab(string text, int imageIndex)
        {
            AVTab newTab = new AVTab(text, imageIndex);

            if (TabsPosition == TabPosition.Top || TabsPosition == TabPosition.Bottom)
                newTab.TabWidth = (int)this.CreateGraphics().MeasureString(newTab.Text, new Font(this.Font, FontStyle.Bold)).Width + 15 + tabSpacing + (imageIndex > -1 && drawImagesOnTabs ? GetImageWidth() : 0);
            else
                newTab.TabWidth = (int)this.CreateGraphics().MeasureString(newTab.Text, new Font(this.Font, FontStyle.Bold), ClientSize.Width, new StringFormat(StringFormatFlags.DirectionVertical)).Height + 15 + tabSpacing + (imageIndex > -1 && drawImagesOnTabs ? GetImageWidth() : 0);

            tabs.Add(newTab);

            ToolStripMenuItem menuItem = new ToolStripMenuItem(text);
            menuItem.Tag = newTab;

            // The menu item shows the tab's image whenever an image list and index exist,
            // regardless of DrawImagesOnTabs.
            if (imageList != null && imageIndex > -1)
                menuItem.Image = imageList.Images[imageIndex];

            menu.Items.Add(menuItem);

            return newTab;
        }
        #endregion       

        #region override
        /// <summary>
        /// Space taken by a tab image: the image width plus 10 pixels of padding, or 0 when there
        /// is no image list.
        /// </summary>
        private int GetImageWidth()
        {
            if (imageList != null)
                return imageList.ImageSize.Width + 10;
            else
                return 0;
        }

        /// <summary>
        /// Clears every cached outline so that the next paint recreates each one from the current
        /// sizes and settings. A tab that is not painted afterwards keeps a null path and cannot be
        /// clicked.
        /// </summary>
        public void DisposeGraphicsPaths()
        {
            foreach (AVTab tab in tabs)
				if (tab.TabGraphicsPath != null)
				{
                    tab.TabGraphicsPath.Dispose();
					tab.TabGraphicsPath = null;
				}
        }

        /// <summary>
        /// Centres the menu button across the strip's thickness. Tab outlines depend on Height and
        /// ClientSize, so they are discarded.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (menuButton != null)
                if (TabsPosition == TabPosition.Top || TabsPosition == TabPosition.Bottom)
                    menuButton.Top = (ClientSize.Height - menuButton.Height) / 2;
                else
                    menuButton.Left = (ClientSize.Width - menuButton.Width) / 2;

            DisposeGraphicsPaths();
            this.Invalidate();
        }

		protected override void OnPaint(PaintEventArgs e)
		{
            // In the designer no tabs are drawn. Instead it shows a framed gradient box with the
            // control's name, plus a thick red line on the edge where the tabs will sit.
            if (this.DesignMode)
            {
                e.Graphics.FillRectangle(new LinearGradientBrush(this.ClientRectangle, tabColorGradientStart, tabColorGradientEnd, 90f), this.ClientRectangle);
                Point[] points = new Point[5];

                //kreslim ramecek
                points[0].X = this.ClientRectangle.X;
                points[0].Y = this.ClientRectangle.Y;
                points[1].X = this.ClientRectangle.Width - 1;
                points[1].Y = this.ClientRectangle.Y;
                points[2].X = this.ClientRectangle.Width - 1;
                points[2].Y = this.ClientRectangle.Height - 1;
                points[3].X = this.ClientRectangle.X;
                points[3].Y = this.ClientRectangle.Height - 1;
                points[4].X = this.ClientRectangle.X;
                points[4].Y = this.ClientRectangle.Y;

                e.Graphics.DrawLines(new Pen(tabFrameColor), points);

                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Center;

                e.Graphics.DrawString(this.Name, this.Font, new SolidBrush(this.ForeColor), this.ClientRectangle, drawFormat);

                Pen redPen = new Pen(Color.Red, 3f);

                switch (tabPosition)
                {
                    case TabPosition.Bottom:
                        e.Graphics.DrawLine(redPen, 0, this.ClientSize.Height - redPen.Width, this.ClientSize.Width, this.ClientSize.Height - redPen.Width);
                        break;
                    case TabPosition.Left:
                        e.Graphics.DrawLine(redPen, 0, 0, 0, this.ClientSize.Height - 1);
                        break;
                    case TabPosition.Right:
                        e.Graphics.DrawLine(redPen, this.ClientSize.Width - redPen.Width, 0, this.ClientSize.Width - redPen.Width, this.ClientSize.Height - 1);
                        break;
                    default:
                        e.Graphics.DrawLine(redPen, 0, 1, this.ClientSize.Width, 1);
                        break;
                }
            }
            else
            {
                // Painting has two passes. The first counts how many tabs, starting at
                // firstTabIndex, fit before the menu-button space. The second draws them from last
                // to first, so each earlier tab overlaps the one after it, and the selected tab is
                // drawn last so it stays on top.
                if (tabs.Count > 0)
                {
                    int width = 0;

                    int selectedTabOffset = firstTabIndex;

                    int selectedTabX = -1;

                    Pen selectedPen = new Pen(tabFrameColor);

                    if (TabsPosition == TabPosition.Top || TabsPosition == TabPosition.Bottom)
                    {
                        // The base line runs along the edge that faces the content; it is drawn
                        // before the tabs so the selected tab can paint over it.
                        if (TabsPosition == TabPosition.Top)
                            e.Graphics.DrawLine(selectedPen, 0, this.ClientSize.Height - 1, this.ClientSize.Width, this.ClientSize.Height - 1);
                        else
                            e.Graphics.DrawLine(selectedPen, 0, 0, this.ClientSize.Width, 0);

                        // After this loop, selectedTabOffset equals firstTabIndex plus the number
                        // of tabs that fit, and width is their combined length.
                        for (int i = firstTabIndex; i <= tabs.Count - 1; i++)
                        {
                            if (width + tabs[i].TabWidth < this.ClientSize.Width - menuButtonsWidth)
                            {
                                width += tabs[i].TabWidth;

                                selectedTabOffset++;
                            }
                            else
                                break;
                        }

                        // Turns the count into the index of the last fitting tab. Example: with
                        // firstTabIndex 2 and two tabs fitting, 4 becomes 3. If none fit, it ends
                        // one below firstTabIndex and nothing is drawn.
                        if (selectedTabOffset >= 0)
                            selectedTabOffset--;

                        lastTabIndex = selectedTabOffset;

                        // Walking backwards from the total width gives each tab's left edge. The
                        // selected tab is skipped here and only its position is recorded.
                        for (int i = selectedTabOffset; i >= firstTabIndex; i--)
                        {
                            if (i != selectedTab)
                            {
                                PaintTab(e.Graphics, tabs[i], width - tabs[i].TabWidth, 0, false);
                                width -= tabs[i].TabWidth;
                            }
                            else
                            {
                                width -= tabs[i].TabWidth;
                                selectedTabX = width;
                            }
                        }

                        // The selected tab is drawn only when it is inside the visible range.
                        if (selectedTabX > -1)
                            PaintTab(e.Graphics, tabs[selectedTab], selectedTabX, 0, true);
                    }
                    else
                    {
                        // Same layout as the horizontal case, but along the height, with tabs
                        // placed at x = 0 and the offset passed as y.
                        if (TabsPosition == TabPosition.Left)
                            e.Graphics.DrawLine(selectedPen, this.ClientSize.Width - 1, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                        else
                            e.Graphics.DrawLine(selectedPen, 0, 0, 0, this.ClientSize.Height - 1);

                        for (int i = firstTabIndex; i <= tabs.Count - 1; i++)
                        {
                            if (width + tabs[i].TabWidth < this.ClientSize.Height - menuButtonsWidth)
                            {
                                width += tabs[i].TabWidth;

                                selectedTabOffset++;
                            }
                            else
                                break;
                        }

                        if (selectedTabOffset >= 0)
                            selectedTabOffset--;

                        lastTabIndex = selectedTabOffset;

                        for (int i = selectedTabOffset; i >= firstTabIndex; i--)
                        {
                            if (i != selectedTab)
                            {
                                PaintTab(e.Graphics, tabs[i], 0, width - tabs[i].TabWidth, false);
                                width -= tabs[i].TabWidth;
                            }
                            else
                            {
                                width -= tabs[i].TabWidth;
                                selectedTabX = width;
                            }
                        }

                        if (selectedTabX > -1)
                            PaintTab(e.Graphics, tabs[selectedTab], 0, selectedTabX, true);
                    }
                }
            }

            if (menuButton != null)
            {
                // The menu button is shown only when some tabs lie before or after the visible
                // window.
                menuButton.Visible = lastTabIndex < tabs.Count - 1 || firstTabIndex != 0;
            }
		}
        
		/// <summary>
		/// For Top/Bottom, fullTabSize is the absolute coordinate of the text's end: text width + x
		/// + 5, plus the image width. The outline extends 10 more, so a tab spans text width + 15 +
		/// image from x. This is 4 more than the default step between tabs, which causes the
		/// overlap. A cached path is reused unless it is null.
		/// </summary>
		private void PaintTab(Graphics g, AVTab tab, int x, int y, bool isSelected)
		{
            GraphicsPath tabPath = tab.TabGraphicsPath;
            int tabSize;
            int fullTabSize = 0;

			if (TabsPosition == TabPosition.Top || TabsPosition == TabPosition.Bottom)
            {
                tabSize = (int)g.MeasureString(tab.Text, new Font(this.Font, FontStyle.Bold)).Width;

                fullTabSize = tabSize + x + 5 + (tab.ImageIndex > -1 && drawImagesOnTabs ? GetImageWidth() : 0);
            }
			else
            {
                tabSize = (int)g.MeasureString(tab.Text, new Font(this.Font, FontStyle.Bold), ClientSize.Width, new StringFormat(StringFormatFlags.DirectionVertical)).Height;

                fullTabSize = tabSize + x + 5 + (tab.ImageIndex > -1 && drawImagesOnTabs ? GetImageWidth() : 0);
            }
			

			if (tabPath == null)
			{
                tabPath = new GraphicsPath();
                tabPath.StartFigure();

				// The left side is an arc 30 wide, spanning twice the height and sweeping up from
				// the bottom-left. It is followed by a top edge, a 10x10 rounded corner and a
				// straight right edge. The selected outline closes one pixel lower, at Height, so
				// its fill covers the base line at Height-1 beneath it.
				if (TabsPosition == TabPosition.Top)
                {
                    tabPath.AddArc(x, y, 30, 2 * (this.Height - 1), 179f, 90f);
                    // The straight top edge is skipped when the text is too short to reach past
                    // the 30-pixel slope.
                    if (30 + x < fullTabSize) tabPath.AddLine(30 + x, y, fullTabSize, y);
                    tabPath.AddArc(fullTabSize, y, 10, 10, 275f, 92f);
                    tabPath.AddLine(fullTabSize + 10, y + 10, fullTabSize + 10, this.Height - 1);
					if (!isSelected)
						tabPath.AddLine(fullTabSize + 10, y + this.Height - 1, x, this.Height - 1);
					else
						tabPath.AddLine(fullTabSize + 10, y + this.Height, x, this.Height);
                }

				// Mirror of the Top shape, with the sloped arc centred above the control so that
				// the tab opens toward the top edge.
				if (TabsPosition == TabPosition.Bottom)
				{
                    tabPath.AddArc(x, y - (this.Height - 1), 30, 2 * (this.Height - 1), 179f, -90f);
                    if(30+x<fullTabSize) tabPath.AddLine(30 + x, this.Height - 1, fullTabSize, this.Height - 1);
                    tabPath.AddArc(fullTabSize, this.Height - 10 - 1, 10, 10, 90f, -90f);
                    tabPath.AddLine(fullTabSize + 10, y + 10, fullTabSize + 10, y);
                    if(!isSelected)
                        tabPath.AddLine(fullTabSize + 10, y, x, y);
                    else
                        tabPath.AddLine(fullTabSize + 10, y - 1, x, y-1);
				}

                // The Top shape rotated for a vertical strip: the slope starts at y and the
                // rounded corner sits at y + fullTabSize. The selected outline extends to the full
                // client width instead of Width-1.
                if (TabsPosition == TabPosition.Left)
                {
                    tabPath.AddArc(x, y, (this.ClientSize.Width - 1) * 2, 30, 270f, -90f);
                    if (y + 30 < y + fullTabSize) tabPath.AddLine(x, y + 30, x, y + fullTabSize);
                    tabPath.AddArc(x, y + fullTabSize, 10, 10, 180f, -92f);
                    tabPath.AddLine(x + 10, y + fullTabSize + 10, x + (this.ClientSize.Width - 1), y + fullTabSize + 10);
                    if (!isSelected)
                        tabPath.AddLine(x + (this.ClientSize.Width - 1), y + fullTabSize + 10, x + (this.ClientSize.Width - 1), y);
                    else
                        tabPath.AddLine(x + this.ClientSize.Width, y + fullTabSize + 10, x + this.ClientSize.Width, y);
                }

                if (TabsPosition == TabPosition.Right)
                {
                    tabPath.AddArc(x - this.ClientSize.Width - 1, y, this.ClientSize.Width * 2, 30, 270f, 90f);
                    if (y + 30 < y + fullTabSize) tabPath.AddLine(x + this.ClientSize.Width - 1, y + 30, x + this.ClientSize.Width - 1, y + fullTabSize);
                    tabPath.AddArc(x + this.ClientSize.Width - 11, y + fullTabSize, 10, 10, 0f, 92f);
                    tabPath.AddLine(x + this.ClientSize.Width - 11, y + fullTabSize + 10, x, y + fullTabSize + 10);
                    if (!isSelected)
                        tabPath.AddLine(x, y + fullTabSize + 10, x, y);
                    else
                        tabPath.AddLine(x - 1, y + fullTabSize + 10, x - 1, y);
                }

                // The path is cached on the tab so that later paints and OnMouseClick can reuse
                // it.
                tabPath.CloseFigure();

                tab.TabGraphicsPath = tabPath;
			}

			StringFormat drawFormat = new StringFormat();
			drawFormat.Alignment = StringAlignment.Center;
			drawFormat.LineAlignment = StringAlignment.Center;

			if (TabsPosition == TabPosition.Top || TabsPosition == TabPosition.Bottom)
			{
				if (!isSelected)
				{
                    LinearGradientBrush br = new LinearGradientBrush(new Point(x, y), new Point(x, this.Height + y), tabColorGradientStart, tabColorGradientEnd);

                    g.FillPath(br, tabPath);
					g.DrawPath(new Pen(tabFrameColor), tabPath);

					if (imageList != null && tab.ImageIndex > -1 && drawImagesOnTabs)
					{
                        // The image is placed 14 pixels in from the tab's left edge and centred
                        // vertically. The text box then starts past the image's width plus its
                        // padding.
                        g.DrawImage(imageList.Images[tab.ImageIndex], new Point(x + 14, (this.Height - imageList.ImageSize.Height) / 2));
						g.DrawString(tab.Text, this.Font, new SolidBrush(this.ForeColor), new RectangleF(x + GetImageWidth(), y, fullTabSize + 15 - x - GetImageWidth(), this.Height), drawFormat);
					}
					else
						g.DrawString(tab.Text, this.Font, new SolidBrush(this.ForeColor), new RectangleF(x, y, fullTabSize + 15 - x, this.Height), drawFormat);
				}
				else
				{
					// The selected tab is filled with a solid colour rather than the gradient, and
					// its text is drawn in bold using selectedTextColor.
					g.FillPath(new SolidBrush(selectedTabColor), tabPath);
					g.DrawPath(new Pen(tabFrameColor), tabPath);

					// The selected tab's outline is discarded right after drawing, so a new one is
					// built on every paint.
					tabs[selectedTab].TabGraphicsPath.Dispose();
					tabs[selectedTab].TabGraphicsPath = null;

					if (imageList != null && tab.ImageIndex > -1 && drawImagesOnTabs)
					{
                        g.DrawImage(imageList.Images[tab.ImageIndex], new Point(x + 14, (this.Height - imageList.ImageSize.Height) / 2));
						g.DrawString(tab.Text, new Font(this.Font, FontStyle.Bold), new SolidBrush(selectedTextColor), new RectangleF(x + GetImageWidth(), y, fullTabSize + 15 - x - GetImageWidth(), this.Height), drawFormat);
					}
					else
						g.DrawString(tab.Text, new Font(this.Font, FontStyle.Bold), new SolidBrush(selectedTextColor), new RectangleF(x, y, fullTabSize - x + 15, this.Height), drawFormat);
				}
			}
			else
            {
                if (!isSelected)
                {
                    drawFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                    // Vertical tabs use a horizontal gradient whose direction is mirrored between
                    // the Left and Right positions.
                    LinearGradientBrush br = new LinearGradientBrush(new Rectangle(x, y, x + ClientSize.Width - 2, fullTabSize + 10), tabColorGradientStart, tabColorGradientEnd, tabPosition == TabPosition.Left ? 180 : 0);

                    g.FillPath(br, tabPath);
                    g.DrawPath(new Pen(tabFrameColor), tabPath);

                    if (imageList != null && tab.ImageIndex > -1 && drawImagesOnTabs)
                    {
                        // For vertical tabs the image is centred across the strip and placed 14
                        // pixels down from the tab's start.
                        g.DrawImage(imageList.Images[tab.ImageIndex], new Point((ClientSize.Width - imageList.ImageSize.Width - 1) / 2, y + 14));
                        g.DrawString(tab.Text, this.Font, new SolidBrush(this.ForeColor), new Rectangle(x, y + GetImageWidth(), x + (ClientSize.Width - (tabPosition == TabPosition.Left ? 1 : 4)), fullTabSize + 15 - GetImageWidth()), drawFormat);
                    }
                    else
                        g.DrawString(tab.Text, this.Font, new SolidBrush(this.ForeColor), new Rectangle(x, y, x + (ClientSize.Width - (tabPosition == TabPosition.Left ? 1 : 4)), fullTabSize + 15), drawFormat);
                }
                else
                {
                    drawFormat.FormatFlags = StringFormatFlags.DirectionVertical;

                    g.FillPath(new SolidBrush(selectedTabColor), tabPath);
                    g.DrawPath(new Pen(tabFrameColor), tabPath);

                    // As in the horizontal branch, the selected outline is dropped after drawing
                    // and rebuilt on the next paint.
                    tabs[selectedTab].TabGraphicsPath.Dispose();
                    tabs[selectedTab].TabGraphicsPath = null;

                    if (imageList != null && tab.ImageIndex > -1 && drawImagesOnTabs)
                    {
                        g.DrawImage(imageList.Images[tab.ImageIndex], new Point((ClientSize.Width - imageList.ImageSize.Width - 1) / 2, y + 14));
                        g.DrawString(tab.Text, new Font(this.Font, FontStyle.Bold), new SolidBrush(selectedTextColor), new Rectangle(x, y + GetImageWidth(), x + ClientSize.Width - (tabPosition == TabPosition.Left ? 1 : 4), fullTabSize + 15 - GetImageWidth()), drawFormat);
                    }
                    else
                        g.DrawString(tab.Text, new Font(this.Font, FontStyle.Bold), new SolidBrush(selectedTextColor), new Rectangle(x, y, x + ClientSize.Width - (tabPosition == TabPosition.Left ? 1 : 4), fullTabSize + 15), drawFormat);
                }

            }
		}

		/// <summary>
		/// Only left clicks select. A click inside the selected tab's cached outline does nothing.
		/// Otherwise every tab that holds a path is tested in list order, and the first hit is
		/// selected.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (tabs.Count > 0)
				{
					//look if ssome tab is hited
					if (selectedTab == -1 || tabs[selectedTab].TabGraphicsPath == null || !tabs[selectedTab].TabGraphicsPath.IsVisible(new Point(e.X, e.Y)))
					{
						for (int i = 0; i < tabs.Count; i++)
						{
							if (tabs[i].TabGraphicsPath != null && tabs[i].TabGraphicsPath.IsVisible(new Point(e.X, e.Y)))
							{
								SelectTab(i);
								break;
							}
						}
					}
				}
			}

			base.OnMouseClick(e);
		}
		#endregion

        #region properties
        /// <summary>
        /// Exposes the menu button so callers can adjust it; there is no setter.
        /// </summary>
        [DefaultValue(null), Category("InShop")]
		public MenuButton DropDownMenuButton
		{
			get
			{
				return menuButton;
			}
		}

		/// <summary>
		/// Existing outlines are discarded so they are rebuilt, but each tab's stored TabWidth
		/// still includes the spacing in effect when that tab was added.
		/// </summary>
		[DefaultValue(-4), Category("InShop")]
		public int TabSpacing
		{
			get
			{
				return tabSpacing;
			}
			set
			{
                if (tabSpacing != value)
                {
                    tabSpacing = value;

                    DisposeGraphicsPaths();
                    this.Invalidate();
                }
			}
		}

		/// <summary>
		/// Assignments go through SelectTab, so they can be vetoed by OnTabChanging, and
		/// out-of-range values, including -1, are ignored.
		/// </summary>
		[DefaultValue(-1), Category("InShop")]
		public int SelectedTab
		{
			get
			{
				return selectedTab;
			}
			set
			{
				if (selectedTab != value)
				{
					SelectTab(value);
				}
			}
		}

		/// <summary>
		/// Returns the live list rather than a copy, so callers see the same AVTab objects the
		/// control paints and hit-tests.
		/// </summary>
		[DefaultValue(null), Category("InShop"), Editor("InShop.Common.Components", typeof(System.Drawing.Design.UITypeEditor))]
		public List<AVTab> Tabs
		{
			get
			{
				return tabs;
			}
		}

		/// <summary>
		/// The colour setters below only repaint: colours affect brushes and pens, not the cached
		/// outlines.
		/// </summary>
		[DefaultValue("Navy"), Category("InShop")]
		public Color SelectedTextColor
		{
			get
			{
				return selectedTextColor;
			}
			set
			{
				if (selectedTextColor != value)
				{
                    selectedTextColor = value;
                    this.Invalidate();
				}
			}
		}

		[DefaultValue("Window"), Category("InShop")]
		public Color SelectedTabColor
		{
			get
			{
				return selectedTabColor;
			}
			set
			{
				if (selectedTabColor != value)
				{
					selectedTabColor = value;
                    this.Invalidate();
				}
			}
		}

		[DefaultValue("ControlLightLight"), Category("InShop")]
		public Color TabColorGradientStart
		{
			get
			{
				return tabColorGradientStart;
			}
			set
			{
				if (tabColorGradientStart != value)
				{
					tabColorGradientStart = value;
					this.Invalidate();
				}
			}
		}

		[DefaultValue("ControlLight"), Category("InShop")]
		public Color TabColorGradientEnd
		{
			get
			{
				return tabColorGradientEnd;
			}
			set
			{
				if (tabColorGradientEnd != value)
				{
					tabColorGradientEnd = value;
					this.Invalidate();
				}
			}
		}

		[DefaultValue("Gray"), Category("InShop")]
		public Color TabFrameColor
		{
			get
			{
				return tabFrameColor;
			}
			set
			{
				if (tabFrameColor != value)
				{
					tabFrameColor = value;
					this.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Assigning an image list does not repaint or re-measure tabs that were already added.
		/// </summary>
		[DefaultValue(null), Category("Display")]
		public ImageList ImageList
		{
			get
			{
				return imageList;
			}
			set
			{
				imageList = value;
			}
		}

		[DefaultValue(true), Category("InShop")]
		public bool DrawImagesOnTabs
		{
			get
			{
				return drawImagesOnTabs;
			}
			set
			{
				if (drawImagesOnTabs != value)
				{
					drawImagesOnTabs = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Changing the reserved space alters how many tabs fit, so outlines are discarded and the
		/// strip is repainted.
		/// </summary>
		[DefaultValue(25), Category("InShop")]
		public int MenuButtonsWidth
		{
			get
			{
				return menuButtonsWidth;
			}
			set
			{
				if (menuButtonsWidth != value)
				{
					menuButtonsWidth = value;

                    DisposeGraphicsPaths();
					this.Invalidate();
				}
			}
		}

        /// <summary>
        /// The setter updates the tooltip shown on the menu button as well as the stored text.
        /// </summary>
        [DefaultValue("Zobrazí všechny záložky"), Category("InShop")]
        public string MenuButtonToolTip
        {
            get
            {
                return menuButtonToolTip;
            }
            set
            {
                menuButtonToolTip = value;

                if(toolTip!=null)
                    toolTip.SetToolTip(menuButton, value);
            }
        }

        /// <summary>
        /// Read by UpdateMenuStrip each time the menu is opened, so no repaint is needed here.
        /// </summary>
        [DefaultValue(false), Category("InShop")]
        public bool ShowOnlyInvisibleTabsInMenuStrip
        {
            get
            {
                return showOnlyInvisibleTabsInMenuStrip;
            }
            set
            {
                showOnlyInvisibleTabsInMenuStrip = value;
            }
        }

        /// <summary>
        /// The menu button is anchored top-right for horizontal strips. For vertical strips it is
        /// anchored bottom-left and centred across the width. Outlines are discarded because every
        /// shape depends on the orientation.
        /// </summary>
        [DefaultValue(TabPosition.Top), Category("InShop")]
        public TabPosition TabsPosition
        {
            get
            {
                return tabPosition;
            }
            set
            {
                if (tabPosition != value)
                {
                    tabPosition = value;

                    if (menuButton != null)
                        if (TabsPosition == TabPosition.Top || TabsPosition == TabPosition.Bottom)
                        {
                            menuButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;

                            menuButton.Top = 0;
                            menuButton.Left = this.ClientSize.Width - menuButton.Width - 1;
                        }
                        else
                        {
                            menuButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

                            menuButton.Left = (this.ClientSize.Width - menuButton.Width - 1) / 2;
                            menuButton.Top = (ClientSize.Height - menuButton.Height - 1);
                        }

                    DisposeGraphicsPaths();
                    this.Invalidate();
                }
            }
	   }
	#endregion
   
    /// <summary>
    /// The cached tab outlines are disposed before the designer components and the base control.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
		DisposeGraphicsPaths();

        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }
    }

}
