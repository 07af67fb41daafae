/*
 * Hosts one settings tab at a time inside a shell made of a header, an info panel, a Save button
 * and a data-exchange strip. ShowSettingsTab finds the tab type for an id by reflection over this
 * assembly, offers to save unsaved edits of the old tab, disposes it, then creates the new tab,
 * hooks its change and save events, points the strip at its sync type, loads its values and docks
 * it in the client area. A tab's DataChangedEvent enables the Save button, and a successful save
 * through the button, a tab's save request or a sync press on the strip disables it again.
 * activeSettingsTab and activeSettingsTabID are the state that every one of these paths reads.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Warehouses;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// -1 means no tab is shown. ShowSettingsTab compares the requested id against this value
        /// to skip reloading the same tab, and resets it to -1 once the old tab is disposed.
        /// </summary>
        private int activeSettingsTabID = -1;
        /// <summary>
        /// Property paths passed to FormPlacementManager.LoadProperties when a tab is reloaded.
        /// Splitting on ';' leaves a single entry here, "infoPanel.Visible".
        /// </summary>
        private string[] PropertiesToLoad;
        /// <summary>
        /// Every tab stored here implements ISettingsInterface, because GetSettingsTabType returns
        /// only types that do, so the casts below rely on that.
        /// </summary>
        private UserControl activeSettingsTab;
        /// <summary>
        /// Created in the constructor and appended to toolStrip1 after the Save button. Its sync
        /// setup is replaced whenever a tab with its own SyncType is shown.
        /// </summary>
        private DataExchangeStrip strip;
        public ModuleControl()
        {
            // The designer controls must exist before UpdateGUI writes to tpMain and the labels.
            InitializeComponent();

            PropertiesToLoad = "infoPanel.Visible".Split(';');

            // No tab is active yet, so this clears the header subtitle.
            UpdateGUI();
            strip = new DataExchangeStrip();
            this.toolStrip1.Items.Add(strip);
            // Initial sync setup for the "SETTINGS" type: download all, upload all and upload
            // changes are on, while download changes and sync are off.
            DataExchangeStrip.SyncStructure sts = new DataExchangeStrip.SyncStructure();
            // Subscribed before LoadStrips, so presses on the strip's buttons reach BeforeAction.
            strip.BeforeAction += new EventHandler(BeforeAction);
            sts.DownloadAll = true;
            sts.SyncType = "SETTINGS";
            sts.UploadAll = true;
            sts.UploadChanges = true;
            sts.DownloadChanges = false;
            sts.SyncEnabled = false;
            strip.Infrastructure = InstanceInfo.Infrastructure;
            strip.LoadStrips(sts);
            // Overrides the designer value of false once the strip is in place.
            infoPanel1.AutoHide = true;
        }

        /// <summary>
        /// For the strip buttons named tsSync, tsUploadAll or tsUploadChanges, pending edits are
        /// saved first so the data sent includes them. Because it checks btnSaveChanges.Enabled,
        /// nothing is saved when no change was signalled. Presses on any other button pass through
        /// untouched.
        /// </summary>
        private void BeforeAction(object sender, EventArgs e)
        {
            if (sender != null && sender is ToolStripButton && btnSaveChanges.Enabled &&
                ((sender as ToolStripButton).Name == "tsSync" || (sender as ToolStripButton).Name == "tsUploadAll" || (sender as ToolStripButton).Name == "tsUploadChanges"))
            {
                btnSaveChanges_Click(sender, e);
            }
        }
        
        /// <summary>
        /// Reloads the active tab's values, then restores its stored info-panel visibility.
        /// Exceptions are logged rather than shown to the user.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                if ((activeSettingsTab != null) && (activeSettingsTab is ISettingsInterface))
                {
                    ((ISettingsInterface)activeSettingsTab).LoadSettings();
                    InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(activeSettingsTab, null, PropertiesToLoad);
                }
            }
                catch (Exception ex) { ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure); }
        }

        /// <summary>
        /// Saves only when the tab reports DataChanged and shows an error dialog if the save
        /// returns false. The Save button ends disabled in every case, including a failed save and
        /// having no active tab.
        /// </summary>
        public void SaveSettings()
        {
            if ((activeSettingsTab != null) && ((ISettingsInterface)activeSettingsTab).DataChanged)
            {
                if (!((ISettingsInterface)activeSettingsTab).SaveSettings())
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1169), InstanceInfo.Infrastructure.LanguageManager.GetString(1168), MessageBoxButtons.OK);
                }
            }
            btnSaveChanges.Enabled = false;
        }
        /// <summary>
        /// Stores the active tab's placement properties. With no tab it does nothing.
        /// </summary>
        public void SaveUserSettings()
        {
            if (activeSettingsTab != null)
                InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(activeSettingsTab, null);
        }

        /// <summary>
        /// Fills the header and button texts from the language manager, then applies the theme to
        /// the whole control.
        /// </summary>
        private void UpdateGUI()
        {
            tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1163);
            btnSaveChanges.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1174); 
            if (activeSettingsTab != null)
                lblHeaderSubtitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(activeSettingsTab.Name + ".HeaderSubtitle");
            else
                lblHeaderSubtitle.Text = string.Empty;
            // Places the subtitle 25 pixels right of the header text. For example, a text width of
            // 200 puts it at Left 225.
            lblHeaderSubtitle.Left = tpMain.TextWidth + 25;
            ThemeColorManager.ThemeForm(this);
        }


        /// <summary>
        /// Requesting the id that is already shown returns at once, so unsaved edits are neither
        /// prompted for nor lost.
        /// </summary>
        public void ShowSettingsTab(int tabID)
        {
            if (activeSettingsTabID == tabID)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The user is asked whether to save the old tab's changes. Answering No discards
                // them, and the old tab is disposed either way.
                if (activeSettingsTab != null)
                {
                    if (((ISettingsInterface)activeSettingsTab).DataChanged)
                    {
                        if (StandardHTMLDialog.Show(
							InstanceInfo.Infrastructure.LanguageManager.GetString(1166),
							string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1167), ((ISettingsInterface)activeSettingsTab).Description),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (!((ISettingsInterface)activeSettingsTab).SaveSettings())
                            {
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1169), InstanceInfo.Infrastructure.LanguageManager.GetString(1168), MessageBoxButtons.OK);
                            }
                        }
                    }

                    activeSettingsTab.Dispose();
                    activeSettingsTab = null;
                    activeSettingsTabID = -1;
                 }

                // Throwing here lands in the catch below, which shows the exception in a message
                // box and leaves no tab active.
                System.Type settingsTabType = GetSettingsTabType(tabID);
                if (settingsTabType == null)
                    throw new Exception("Unknown SettingsTab identifier: " + tabID.ToString());

                // Activator needs a public parameterless constructor. If it fails, the exception
                // is shown by the same catch.
                activeSettingsTab = (UserControl)Activator.CreateInstance(settingsTabType);
                // Id 900130 reuses GlobalSetSectionSettings with ShowPayRules switched on. That
                // flag later adds ".PriceRules" to the language key prefix.
                if ((tabID == 900130) && (activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings)) {
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).ShowPayRules = true;
                }
                // Only these id and type pairs get their DataChangedEvent and SaveTextEvent
                // hooked. For any other tab, edits never enable the Save button, and only
                // SettingsOnTabChanged can enable it.
                if ((tabID == 900100) && (activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings))
                {
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings).DataChangedEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings.DataChangedEventHandler(ModuleControl_DataChangedEvent);
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.ServerComunicationSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
                }
                if ((tabID == 900140) && (activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings))
                {
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings).DataChangedEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings.DataChangedEventHandler(ModuleControl_DataChangedEvent);
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.SeoSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
                }

                if ((tabID == 900120) && (activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings))
                {
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).DataChangedEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.DataChangedEventHandler(ModuleControl_DataChangedEvent);
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
                }

                if ((tabID == 900130) && (activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings))
                {
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).DataChangedEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.DataChangedEventHandler(ModuleControl_DataChangedEvent);
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
                }
                if ((tabID == 900150) && (activeSettingsTab is ESSetting))
                {
                    (activeSettingsTab as ESSetting).DataChangedEvent += new ESSetting.DataChangedEventHandler(ModuleControl_DataChangedEvent);
                    (activeSettingsTab as ESSetting).SaveTextEvent += new ESSetting.SaveTextEventHandler(ModuleControl_SaveTextEvent);
                }
                if ((tabID == 900160) && (activeSettingsTab is SchedulerErrorSettings))
                {
                    (activeSettingsTab as SchedulerErrorSettings).DataChangedEvent += new SchedulerErrorSettings.DataChangedEventHandler(ModuleControl_DataChangedEvent);
                    (activeSettingsTab as SchedulerErrorSettings).SaveTextEvent += new SchedulerErrorSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
                }
                if ((tabID == 900110) && (activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings))
                {
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings).DataChangedEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings.DataChangedEventHandler(ModuleControl_DataChangedEvent);
                    (activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings).SaveTextEvent += new Quaretix.InShop.Designer.Modules.Settings.SettingsControls.DataExchangeSettings.SaveTextEventHandler(ModuleControl_SaveTextEvent);
                }
                // The strip is hidden only for tab 900150 and shown for every other tab.
                strip.Visible = (tabID != 900150);
                lblTabDesc.Text = ((ISettingsInterface)activeSettingsTab).Description;
                pbImage.Image = ((ISettingsInterface)activeSettingsTab).Image;
                // A tab with an empty SyncType keeps whatever sync setup the strip last loaded.
                string SynyType = ((ISettingsInterface)activeSettingsTab).SyncType;
                if (!String.IsNullOrEmpty(SynyType))
                {
                    DataExchangeStrip.SyncStructure sts = new DataExchangeStrip.SyncStructure();
                    sts.DownloadAll = true;
                    sts.SyncType = SynyType;
                    sts.UploadAll = true;
                    sts.UploadChanges = true;
                    sts.DownloadChanges = false;
                    sts.SyncEnabled = false;
                    strip.Infrastructure = InstanceInfo.Infrastructure;
                    strip.LoadStrips(sts);
                }
                // The id is recorded before loading. If the load below throws, the same id will be
                // skipped by the early return on the next request.
                activeSettingsTabID = tabID;
                activeSettingsTab.BackColor = Color.Transparent;
                activeSettingsTab.Dock = DockStyle.Fill;
                // Language keys are built from the control's Name. For a tab named N with
                // ShowPayRules on, they become "N.PriceRules.HeaderSubtitle" and
                // "N.PriceRules.InfoText".
                string TargetString = activeSettingsTab.Name;

                if (activeSettingsTab is Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings)
                {
                    if ((activeSettingsTab as Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings).ShowPayRules)
                        TargetString += ".PriceRules";
                }

                lblHeaderSubtitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(TargetString + ".HeaderSubtitle");
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(TargetString + ".InfoText");
                // The info panel is shown only when text exists for the key. Its VisibleChanged
                // handler then stores user settings.
                infoPanel1.Visible = !String.IsNullOrEmpty(infoPanel1.Text);

                // The tab is loaded before it is added to pnlClientArea, so it is filled before it
                // appears. A false result throws, and the tab is never added.
                if (!((ISettingsInterface)activeSettingsTab).LoadSettings())
                    throw new Exception("Unable to load settings for tab id: " + tabID.ToString());
                pnlClientArea.Controls.Add(activeSettingsTab);
                // BringToFront moves it to the front of the z-order, so it is docked last and its
                // Fill takes the space left below pnlDescription and pnlSpacer, which are docked
                // to the top.
                activeSettingsTab.BringToFront();
            }
            catch (Exception e) { MessageBox.Show(e.ToString()); }
            finally
            {
                // This runs after success or error, so a freshly shown tab always starts with the
                // Save button disabled.
                Cursor.Current = Cursors.Default;
                btnSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Handles a save request raised by a tab: saves through SaveSettings, then clears the
        /// cache. A cache failure is logged, not shown.
        /// </summary>
        private void ModuleControl_SaveTextEvent(object sender)
        {
            SaveSettings();
            try {  InstanceInfo.Infrastructure.CacheManager.ClearCache(); }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure); }
        }

        /// <summary>
        /// Raised by a hooked tab whenever its data changes.
        /// </summary>
        private void ModuleControl_DataChangedEvent(object sender)
        {
            btnSaveChanges.Enabled = true;
        }
        /// <summary>
        /// Scans every type in this assembly for public, non-abstract implementations of
        /// ISettingsInterface and returns the first match. It returns null when no type matches.
        /// </summary>
        private System.Type GetSettingsTabType(int tabID)
        {
            System.Type _retval = null;
            Type[] ft = GetType().Assembly.GetTypes();
            foreach (Type T in ft)
            {
                if (T.IsPublic && ((!T.IsAbstract)))
                    if ((T.GetInterface(typeof(ISettingsInterface).FullName) != null))
                    {
                        // For 900130 the type is chosen directly, without checking its attributes.
                        if ((tabID == 900130) && (T == typeof(Quaretix.InShop.Designer.Modules.Settings.SettingsControls.GlobalSetSectionSettings))) {
                            return T;
                        }
                        // Otherwise a type matches when any of its own TabIDAttribute instances
                        // carries the same id. Inherited attributes are not read, because the
                        // inherit argument is false.
                        object[] Attr = T.GetCustomAttributes(typeof(TabIDAttribute), false);
                        foreach (TabIDAttribute TAttr in Attr)
                        {
                            if (TAttr.TabID.CompareTo(tabID) == 0)
                                return T;
                        }
                    }
            }
            return _retval;
        }

        #region Routes
        /// <summary>
        /// Lets outside code set the Save button state directly, for tabs whose events are not
        /// hooked above.
        /// </summary>
        public void SettingsOnTabChanged()
        {
            btnSaveChanges.Enabled = true;
        }
        public void SettingsOnTabNotChanged()
        {
            btnSaveChanges.Enabled = false;
        }

        #endregion Routes

        /// <summary>
        /// Fills the client area with the theme's gradient colours and angle. Hosted tabs are set
        /// to a transparent back colour so this shows through.
        /// </summary>
        private void pnlClientArea_Paint(object sender, PaintEventArgs e)
        {
            ColorElementData background = ThemeColorManager.GetColorElementData(ColorElement.GradientPanel);
            using (LinearGradientBrush Lb = new LinearGradientBrush(pnlClientArea.ClientRectangle,
                background.FirstColor, background.SecondColor, background.GradientAngle))
            {
                e.Graphics.FillRectangle(Lb, pnlClientArea.ClientRectangle);
            }
        }
        /// <summary>
        /// Also called by BeforeAction before a sync. With no active tab it does nothing.
        /// </summary>
        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            if (activeSettingsTab == null)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    // When SaveSettings returns false, the button stays enabled so the user can
                    // try again. On success it is disabled and the cache is cleared.
                    if (!((ISettingsInterface)activeSettingsTab).SaveSettings())
                    {
                    }
                    else
                    {
                        btnSaveChanges.Enabled = false;
                        try
                        {
                            InstanceInfo.Infrastructure.CacheManager.ClearCache();
                        }
                        catch (Exception ex)
                        {
                            ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                        }
                    }
                }
                catch (UnauthorizedAccessException error)
                {
                    // Access denied: an administrator only sees a message with the error text. Any
                    // other user is asked whether to restart elevated.
                    if (OSSecurity.IsAdmin())
                    {
                        StandardHTMLDialog.Show(
                            InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                            InstanceInfo.Infrastructure.LanguageManager.GetString(66) + "<BR><BR><BR>" + error.Message,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        DialogResult response = StandardHTMLDialog.Show(
                            InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                            InstanceInfo.Infrastructure.LanguageManager.GetString(3523) + "\n\n" + error.Source + "\n" + error.Message,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation);

                        if (response == DialogResult.Yes)
                        {
                            // The thread's message loop is ended only when RestartElevated reports
                            // success.
                            if (OSSecurity.RestartElevated())
                            {
                                Application.ExitThread();
                            }
                        }
                    }
                }
                catch (Exception error)
                {
                    // Any other failure is both shown to the user and logged.
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), error.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ProtocolSender.Instance.LogException(error, InstanceInfo.Infrastructure);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void pnlDescription_Paint(object sender, PaintEventArgs e)
        {
            // Angle 0 gives a left-to-right fade from a very light colour to transparent behind
            // the icon and the description.
            using (LinearGradientBrush Lb = new LinearGradientBrush(pnlDescription.ClientRectangle,
                ControlPaint.LightLight(SystemColors.ControlLight), Color.Transparent, 0f))
            {
                e.Graphics.FillRectangle(Lb, pnlDescription.ClientRectangle);
            }
        }

        /// <summary>
        /// Stores placement every time the info panel shows or hides, including when
        /// ShowSettingsTab toggles it.
        /// </summary>
        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            SaveUserSettings();
        }

        private void pnlClientArea_SizeChanged(object sender, EventArgs e)
        {
        }
    }
}
