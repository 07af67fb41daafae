/*
 * Maps the operating system's active visual style to one of a few theme values, and turns a
 * requested ColorElement into a fresh ColorElementData for that theme. GetActiveTheme reads
 * VisualStyleInformation on every call, and GetColorElementData switches first on its result and
 * then on the element. ThemeForm applies the FormBackground color to a form or user control, after
 * which UpdateControls walks every nested child and adjusts it by type. No state is kept between
 * calls, so a change of Windows style is picked up the next time these methods run. XPSilver and
 * XPOlive are detected but share the fallback table with None.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;


namespace Quaretix.InShop.Designer.GUI.Components
{
    public static class ThemeColorManager
    {
        /// <summary>
        /// None is 0, so a default XPTheme value means no recognized style; the other members take
        /// 1 through 4 in declaration order. Only XPBlue and XPMediaCenter select a color table of
        /// their own in GetColorElementData.
        /// </summary>
        public enum XPTheme
        {
            None = 0,
            XPBlue,
            XPSilver,
            XPOlive,
            XPMediaCenter
        }
        /// <summary>
        /// Retrieves the active UI theme when it's compatible with one of the defined by ThemeColorManager.XPTheme enumeration
        /// </summary>
        /// <returns></returns>
        public static XPTheme GetActiveTheme()
        {

            // Any of the three conditions yields None before a scheme name is compared: an OS
            // without visual styles, styles turned off by the user, or an empty color scheme.
            // Every name comparison below passes true for ignoreCase. A scheme reported as
            // "Metallic" therefore still matches "metallic" and returns XPSilver, while an
            // unrecognized scheme name ends in None.
            if (!VisualStyleInformation.IsSupportedByOS ||
                !VisualStyleInformation.IsEnabledByUser ||
                VisualStyleInformation.ColorScheme == string.Empty)
                return XPTheme.None;
            else if (String.Compare(VisualStyleInformation.ColorScheme, "NormalColor", true) == 0)
            {
                // NormalColor is shared by two styles, so the display name decides. A
                // case-insensitive match on Media Center Style gives XPMediaCenter, and any other
                // display name gives XPBlue.
                if (String.Compare(VisualStyleInformation.DisplayName, "Media Center Style", true) == 0)
                    return XPTheme.XPMediaCenter;
                else
                    return XPTheme.XPBlue;
            }
            else if (String.Compare(VisualStyleInformation.ColorScheme, "metallic", true) == 0)
                return XPTheme.XPSilver;
            else if (String.Compare(VisualStyleInformation.ColorScheme, "homestead", true) == 0)
                return XPTheme.XPOlive;
            else
                return XPTheme.None;

        }

        /// <summary>
        /// Looks up the colors for one element under the theme reported right now. Each hit returns
        /// a new instance, so a caller may change the returned object without altering what later
        /// calls see. Elements absent from the tables give null, and because all three tables list
        /// the same elements, whether null comes back does not depend on the theme. Example: with
        /// the metallic scheme active, GetActiveTheme returns XPSilver, which has no case of its
        /// own, so the default table answers and GridEvenLineBackground comes back as RGB 233, 229,
        /// 220.
        /// </summary>
        public static ColorElementData GetColorElementData(ColorElement colorElement)
        {
            // The theme is queried on every lookup and not cached, so the same element can resolve
            // to different colors before and after the user changes the Windows style.
            switch (ThemeColorManager.GetActiveTheme())
            {
                // The XPBlue table is built mostly from fixed RGB values rather than SystemColors,
                // so its panel, header and line colors do not follow changes to the system
                // palette.
                case XPTheme.XPBlue:
                    switch (colorElement)
                    {
                        default:
                            // Unlisted elements yield null. ThemeForm only asks for
                            // FormBackground, which every table defines.
                            return null;

                        // This RGB value reappears as the first color of SlimGradientPanel and the
                        // second color of MenuGradient, so changing the form background alone
                        // leaves those two entries out of step.
                        case ColorElement.FormBackground:
                            return new ColorElementData(
                               Color.FromArgb(196, 218, 250)
                               );
                        // Gradient from ControlLightLight to ControlLight at angle 0; the same
                        // entry appears unchanged in all three tables.
                        case ColorElement.FormGradientBackground:
                            return new ColorElementData(
                               SystemColors.ControlLightLight, SystemColors.ControlLight, true, 0);

                        case ColorElement.GridOddLineBackground:
                            return new ColorElementData(
                               SystemColors.Window
                               );

                        // Even grid rows use ControlLight in this table, but fixed RGB values in
                        // the other two. Odd rows use the window color everywhere.
                        case ColorElement.GridEvenLineBackground:
                            return new ColorElementData(
                               SystemColors.ControlLight);


                        // Gradient at 90 degrees that starts from the form background value and
                        // ends at 160, 191, 245.
                        case ColorElement.SlimGradientPanel:
                            return new ColorElementData(
                              Color.FromArgb(196, 218, 250), Color.FromArgb(160, 191, 245), true, 90);

                        // Same RGB as the first color of MenuGradient in this table.
                        case ColorElement.SlimGradientPanelUpperLine:
                            return new ColorElementData(
                              Color.FromArgb(158, 190, 245));

                        // RGB 0, 45, 150 is also returned for GradientPanelAroundLine and
                        // PanelOuterGrayLine, so these three lines share one color under XPBlue.
                        case ColorElement.SlimGradientPanelBottomLine:
                            return new ColorElementData(
                               Color.FromArgb(0, 45, 150));


                        // ThickGradientPanel and both dock panel header entries return identical
                        // colors and angle, so active and inactive headers look the same in this
                        // theme.
                        case ColorElement.ThickGradientPanel:
                            return new ColorElementData(
                              Color.FromArgb(85, 131, 211), Color.FromArgb(3, 56, 147), true, 90);
                        case ColorElement.ThickGradientPanelFont:
                            return new ColorElementData(
                              Color.White);
                        case ColorElement.GradientPanelAroundLine:
                            return new ColorElementData(
                              Color.FromArgb(0, 45, 150));

                        // Reverses the slim panel upper-line color and the form background into a
                        // gradient at angle 0.
                        case ColorElement.MenuGradient:
                            return new ColorElementData(
                              Color.FromArgb(158, 190, 245), Color.FromArgb(196, 218, 250), true, 0);

                        case ColorElement.DockPanelActiveHeader:
                            return new ColorElementData(
                              Color.FromArgb(85, 131, 211), Color.FromArgb(3, 56, 147), true, 90);
                        case ColorElement.DockPanelInactiveHeader:
                            return new ColorElementData(
                               Color.FromArgb(85, 131, 211), Color.FromArgb(3, 56, 147), true, 90);
                        // Both header button entries set Gradient false while still carrying a
                        // second color; ColorElementData stores it anyway, and the angle stays 0.
                        case ColorElement.DockPanelInActiveHeaderButton:
                            return new ColorElementData(
                               Color.FromArgb(156, 182, 231), Color.FromArgb(60, 90, 170), false, 0);
                        case ColorElement.DockPanelActiveHeaderButton:
                            return new ColorElementData(
                               Color.FromArgb(156, 182, 231), Color.FromArgb(60, 90, 170), false, 0);
                        // Header font colors are fixed white here, whereas the other two tables
                        // follow ActiveCaptionText.
                        case ColorElement.DockPanelActiveHeaderFontColor:
                            return new ColorElementData(
                               Color.White);
                        case ColorElement.DockPanelInActiveHeaderFontColor:
                            return new ColorElementData(
                              Color.White);

                        case ColorElement.PanelOuterGrayLine:
                            return new ColorElementData(
                              Color.FromArgb(0, 45, 150));

                        // GradientPanel is identical in every table: ControlLightLight to
                        // ControlLight at 90 degrees, while FormGradientBackground uses the same
                        // pair at angle 0.
                        case ColorElement.GradientPanel:
                            return new ColorElementData(
                               SystemColors.ControlLightLight, SystemColors.ControlLight, true, 90);


                        #region Colors for: StateReaction & Status
                        // The order-state colors are the same in all three tables, and CANCELLED
                        // and UNEXECUTABLE share RGB 255, 233, 233. Changing a state color means
                        // editing it in each table.
                        case ColorElement.OrderStateACCEPTED:
                            return new ColorElementData(
                              Color.FromArgb(255, 244, 211));
                        case ColorElement.OrderStateCANCELLED:
                            return new ColorElementData(
                                 Color.FromArgb(255, 233, 233));
                        case ColorElement.OrderStateFINISHED:
                            return new ColorElementData(
                              Color.FromArgb(235, 255, 232));
                        case ColorElement.OrderStateISSUED:
                            return new ColorElementData(
                              Color.FromArgb(242, 239, 255));
                        case ColorElement.OrderStatePARTIALLY_EXECUTED:
                            return new ColorElementData(
                               Color.FromArgb(255, 255, 232));
                        case ColorElement.OrderStatePROCESSING:
                            return new ColorElementData(
                                Color.FromArgb(229, 247, 255));
                        case ColorElement.OrderStateSHIPPED:
                            return new ColorElementData(
                              Color.FromArgb(253, 236, 245));
                        case ColorElement.OrderStateUNEXECUTABLE:
                            return new ColorElementData(
                                 Color.FromArgb(255, 233, 233));
                        case ColorElement.OrderStateREACTION:
                            return new ColorElementData(
                                  Color.FromArgb(249, 254, 235));
                            #endregion

                    }
                    break;


                // This table differs from the default table only in GridEvenLineBackground; every
                // other entry matches.
                case XPTheme.XPMediaCenter:
                    switch (colorElement)
                    {
                        default:
                            return null;

                        // Follows the system Control color, unlike the fixed value in the XPBlue
                        // table.
                        case ColorElement.FormBackground:
                            return new ColorElementData(
                               SystemColors.Control
                               );

                        case ColorElement.FormGradientBackground:
                            return new ColorElementData(
                               SystemColors.ControlLightLight, SystemColors.ControlLight, true, 0);

                        case ColorElement.GridOddLineBackground:
                            return new ColorElementData(
                               SystemColors.Window
                               );

                        // The one entry that sets this table apart from the default one: RGB 235,
                        // 233, 237 instead of 233, 229, 220.
                        case ColorElement.GridEvenLineBackground:
                            return new ColorElementData(
                               Color.FromArgb(235, 233, 237));


                        // The second color is resolved through Color.FromName with the name
                        // ControlLight rather than taken from SystemColors; the default table does
                        // the same.
                        case ColorElement.SlimGradientPanel:
                            return new ColorElementData(
                              SystemColors.ControlLightLight, Color.FromName("ControlLight"), true, 90);

                        case ColorElement.SlimGradientPanelUpperLine:
                            return new ColorElementData(
                              SystemColors.Control);

                        case ColorElement.SlimGradientPanelBottomLine:
                            return new ColorElementData(
                               SystemColors.ControlDark);


                        // Runs from ControlDark to Control at angle 0, where XPBlue uses fixed
                        // colors at 90 degrees. Both dock panel header entries below repeat these
                        // values.
                        case ColorElement.ThickGradientPanel:
                            return new ColorElementData(
                              SystemColors.ControlDark, SystemColors.Control, true, 0);
                        case ColorElement.ThickGradientPanelFont:
                            return new ColorElementData(
                              Color.White);
                        case ColorElement.GradientPanelAroundLine:
                            return new ColorElementData(
                              SystemColors.ControlDark);

                        case ColorElement.MenuGradient:
                            return new ColorElementData(
                              SystemColors.ControlLight, SystemColors.ControlLightLight, true, 0);

                        case ColorElement.DockPanelActiveHeader:
                            return new ColorElementData(
                              SystemColors.ControlDark, SystemColors.Control, true, 0);
                        case ColorElement.DockPanelInactiveHeader:
                            return new ColorElementData(
                               SystemColors.ControlDark, SystemColors.Control, true, 0);
                        // Both button entries use RGB 236, 233, 216 as the first color and
                        // ControlDark as the second, with Gradient false.
                        case ColorElement.DockPanelInActiveHeaderButton:
                            return new ColorElementData(
                               Color.FromArgb(236, 233, 216), SystemColors.ControlDark, false, 0);
                        case ColorElement.DockPanelActiveHeaderButton:
                            return new ColorElementData(
                               Color.FromArgb(236, 233, 216), SystemColors.ControlDark, false, 0);
                        // Header text follows the system ActiveCaptionText color for both the
                        // active and inactive state.
                        case ColorElement.DockPanelActiveHeaderFontColor:
                            return new ColorElementData(
                               SystemColors.ActiveCaptionText);
                        case ColorElement.DockPanelInActiveHeaderFontColor:
                            return new ColorElementData(
                              SystemColors.ActiveCaptionText);

                        case ColorElement.PanelOuterGrayLine:
                            return new ColorElementData(
                              SystemColors.ControlDark);

                        case ColorElement.GradientPanel:
                            return new ColorElementData(
                               SystemColors.ControlLightLight, SystemColors.ControlLight, true, 90);


                        #region Colors for: StateReaction & Status
                        // Same order-state colors as the XPBlue table, value for value.
                        case ColorElement.OrderStateACCEPTED:
                            return new ColorElementData(
                              Color.FromArgb(255, 244, 211));
                        case ColorElement.OrderStateCANCELLED:
                            return new ColorElementData(
                                 Color.FromArgb(255, 233, 233));
                        case ColorElement.OrderStateFINISHED:
                            return new ColorElementData(
                              Color.FromArgb(235, 255, 232));
                        case ColorElement.OrderStateISSUED:
                            return new ColorElementData(
                              Color.FromArgb(242, 239, 255));
                        case ColorElement.OrderStatePARTIALLY_EXECUTED:
                            return new ColorElementData(
                               Color.FromArgb(255, 255, 232));
                        case ColorElement.OrderStatePROCESSING:
                            return new ColorElementData(
                                Color.FromArgb(229, 247, 255));
                        case ColorElement.OrderStateSHIPPED:
                            return new ColorElementData(
                              Color.FromArgb(253, 236, 245));
                        case ColorElement.OrderStateUNEXECUTABLE:
                            return new ColorElementData(
                                 Color.FromArgb(255, 233, 233));
                        case ColorElement.OrderStateREACTION:
                            return new ColorElementData(
                                  Color.FromArgb(249, 254, 235));
                            #endregion

                    }
                    break;

                // Reached for None, XPSilver and XPOlive, and for any other XPTheme value without
                // a case of its own.
                default:

                    switch (colorElement)
                    {
                        default:
                            return null;

                        // FormBackground and FormGradientBackground match the MediaCenter table
                        // exactly.
                        case ColorElement.FormBackground:
                            return new ColorElementData(
                               SystemColors.Control
                               );

                        case ColorElement.FormGradientBackground:
                            return new ColorElementData(
                               SystemColors.ControlLightLight, SystemColors.ControlLight, true, 0);

                        case ColorElement.GridOddLineBackground:
                            return new ColorElementData(
                               SystemColors.Window
                               );

                        // The even-row color that distinguishes this table from the MediaCenter
                        // one.
                        case ColorElement.GridEvenLineBackground:
                            return new ColorElementData(
                               Color.FromArgb(233, 229, 220));


                        case ColorElement.SlimGradientPanel:
                            return new ColorElementData(
                              SystemColors.ControlLightLight, Color.FromName("ControlLight"), true, 90);

                        case ColorElement.SlimGradientPanelUpperLine:
                            return new ColorElementData(
                              SystemColors.Control);

                        case ColorElement.SlimGradientPanelBottomLine:
                            return new ColorElementData(
                               SystemColors.ControlDark);


                        // The panel, line, menu and header entries from here on repeat the
                        // MediaCenter values.
                        case ColorElement.ThickGradientPanel:
                            return new ColorElementData(
                              SystemColors.ControlDark, SystemColors.Control, true, 0);
                        case ColorElement.ThickGradientPanelFont:
                            return new ColorElementData(
                              Color.White);
                        case ColorElement.GradientPanelAroundLine:
                            return new ColorElementData(
                              SystemColors.ControlDark);

                        case ColorElement.MenuGradient:
                            return new ColorElementData(
                              SystemColors.ControlLight, SystemColors.ControlLightLight, true, 0);

                        case ColorElement.DockPanelActiveHeader:
                            return new ColorElementData(
                              SystemColors.ControlDark, SystemColors.Control, true, 0);
                        case ColorElement.DockPanelInactiveHeader:
                            return new ColorElementData(
                               SystemColors.ControlDark, SystemColors.Control, true, 0);
                        case ColorElement.DockPanelInActiveHeaderButton:
                            return new ColorElementData(
                               Color.FromArgb(236, 233, 216), SystemColors.ControlDark, false, 0);
                        case ColorElement.DockPanelActiveHeaderButton:
                            return new ColorElementData(
                               Color.FromArgb(236, 233, 216), SystemColors.ControlDark, false, 0);
                        case ColorElement.DockPanelActiveHeaderFontColor:
                            return new ColorElementData(
                               SystemColors.ActiveCaptionText);
                        case ColorElement.DockPanelInActiveHeaderFontColor:
                            return new ColorElementData(
                              SystemColors.ActiveCaptionText);

                        case ColorElement.PanelOuterGrayLine:
                            return new ColorElementData(
                              SystemColors.ControlDark);

                        case ColorElement.GradientPanel:
                            return new ColorElementData(
                               SystemColors.ControlLightLight, SystemColors.ControlLight, true, 90);

                        #region Colors for: StateReaction & Status
                        // The order-state colors again match the other two tables.
                        case ColorElement.OrderStateACCEPTED:
                            return new ColorElementData(
                              Color.FromArgb(255, 244, 211));
                        case ColorElement.OrderStateCANCELLED:
                            return new ColorElementData(
                                 Color.FromArgb(255, 233, 233));
                        case ColorElement.OrderStateFINISHED:
                            return new ColorElementData(
                              Color.FromArgb(235, 255, 232));
                        case ColorElement.OrderStateISSUED:
                            return new ColorElementData(
                              Color.FromArgb(242, 239, 255));
                        case ColorElement.OrderStatePARTIALLY_EXECUTED:
                            return new ColorElementData(
                               Color.FromArgb(255, 255, 232));
                        case ColorElement.OrderStatePROCESSING:
                            return new ColorElementData(
                                Color.FromArgb(229, 247, 255));
                        case ColorElement.OrderStateSHIPPED:
                            return new ColorElementData(
                              Color.FromArgb(253, 236, 245));
                        case ColorElement.OrderStateUNEXECUTABLE:
                            return new ColorElementData(
                                 Color.FromArgb(255, 233, 233));
                        case ColorElement.OrderStateREACTION:
                            return new ColorElementData(
                                  Color.FromArgb(249, 254, 235));
                            #endregion
                    }

                    break;
            }

            return null;
        }



        /// <summary>
        /// Sets the form background from the FormBackground entry. Every table defines that entry,
        /// so the lookup never yields null here. The form's own BackColor is always overwritten,
        /// unlike the UserControl overload, and then all nested controls are themed.
        /// </summary>
        public static void ThemeForm(Form form)
        {
            form.BackColor = GetColorElementData(ColorElement.FormBackground).FirstColor;
            UpdateControls(form.Controls);
        }


        /// <summary>
        /// A user control whose BackColor is Transparent keeps it, but its children are still
        /// themed.
        /// </summary>
        public static void ThemeForm(UserControl control)
        {
            if(control.BackColor != Color.Transparent)
                control.BackColor = GetColorElementData(ColorElement.FormBackground).FirstColor;
            UpdateControls(control.Controls); 
        }

        /// <summary>
        /// Visits controls depth-first. Each control gets at most one adjustment, picked by the
        /// first matching type test, and then its own children are processed the same way. The
        /// order of the tests matters: Button is tested before ButtonBase, so buttons take the
        /// background rule instead of the generic one, while CheckBox and RadioButton, which derive
        /// from ButtonBase, stop at the ButtonBase branch. TreeViews get HideSelection false, so
        /// the selected node stays highlighted after focus moves away. The AV panel and grid types
        /// fetch their colors through their own methods.
        /// </summary>
        private static void UpdateControls(Control.ControlCollection ctrls)
        {
            foreach (Control c in ctrls)
            {
                // CheckedListBox items toggle on the first click, and at most one item can be
                // selected at a time.
                if (c is CheckedListBox)
                {
                    ((CheckedListBox)c).CheckOnClick = true;
                    ((CheckedListBox)c).SelectionMode = SelectionMode.One;
                }
                else if (c is Button)
                {
                    // A button whose BackColor is Transparent is left untouched. Any other button
                    // is reset to Control and set to use the visual style background.
                    if (!(c as Button).BackColor.Equals(Color.Transparent))
                    {
                        ((Button)c).BackColor = SystemColors.Control;
                        ((Button)c).UseVisualStyleBackColor = true; // don't do it gor buttons where BackColor might be changed to match c.Parent.BackColor, e.g. calendar button in AVNumerictxtbox..
                    }
                    else
                    {
                    }
                }
                else if (c is ButtonBase)
                    ((ButtonBase)c).UseVisualStyleBackColor = true;
                else if (c is TabPage)
                    ((TabPage)c).UseVisualStyleBackColor = true;
                else if (c is AVThickPanel)
                    ((AVThickPanel)c).GetColorsFromThemeManager();
                else if (c is AVThinPanel)
                    ((AVThinPanel)c).GetColorsFromThemeManager();
                else if (c is AVGradientPanel)
                    ((AVGradientPanel)c).GetColorsFromThemeManager();
                else if (c is System.Windows.Forms.Button)
                    ((System.Windows.Forms.Button)c).BackColor = System.Drawing.SystemColors.ButtonFace;
                else if (c is AVDataGrid)
                    ((AVDataGrid)c).GetColorsFromColorManager();
                else if (c is TreeView)
                    ((TreeView)c).HideSelection = false;
                else if (c is CheckBox)
                    ((CheckBox)c).UseVisualStyleBackColor = true; 

                // Recursion runs after the control's own rule, whichever branch matched.
                // Containers such as panels, tab pages and group boxes therefore have their
                // children themed as well, and controls with no children end the descent.
                if (c.Controls.Count > 0) UpdateControls(c.Controls);
            }
        }



    }
}
