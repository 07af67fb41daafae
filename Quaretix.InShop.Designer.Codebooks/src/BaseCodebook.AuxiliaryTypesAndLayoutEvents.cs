/*
 * Holds the codebook control's helper types and its handlers for layout, focus, info-panel, help
 * and fast-filter events. The handlers mostly forward to other members of the class, such as
 * UpdateToolbar, btnDetailOn_Click or DoPrepareData. Each handler that can fail logs the exception
 * through ProtocolSender instead of letting it escape the event. The edit-form callback keeps the
 * grid's cache consistent with the shared dataCollection. The fast-filter delete reloads filters,
 * data and selection, in that order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.Designer.GUI.Dialogs;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks
{
    public partial class BaseCodebook : UserControl
    {
        /// <summary>
        /// Umisteni informacniho panelu codebooku (setInfoPanelPosition umi TOP a RIGHT, jinde panel
        /// zustane, kde je).
        /// </summary>
        public enum InfoPanelPositionEnum
        {
            TOP,
            RIGHT,
            LEFT,
            BOTTOM
        }

        /// <summary>
        /// Zprava fronty Windows pro PeekMessage (RemovePendingMessages).
        /// </summary>
        private struct MSG
        {
            /// <summary>
            /// Field order and types follow the Win32 MSG layout, with the POINT split into pt_x
            /// and pt_y, so PeekMessage can fill it. Reordering the fields breaks the marshalling.
            /// </summary>
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        /// <summary>
        /// Polozky tazene z gridu codebooku (drag and drop); DragName urcuje druh polozek
        /// (napr. "PRODUCT").
        /// </summary>
        public class DragData
        {
            public BusinessLayer.BaseBusinessObject[] Data;
            /// <summary>
            /// Starts as an empty string rather than null.
            /// </summary>
            public string DragName = string.Empty;
        }

        private string infoTextName;

        /// <summary>
        /// Barva zahlavi sloupcu, podle nichz se filtruje.
        /// </summary>
        public Color ActiveFilterColor
        {
            get { return _activeFilterColor; }
            set
            {
                _activeFilterColor = value;
                // Repaints the grid at once so the header colours follow the new value.
                dgGrid.Invalidate();
            }
        }

        /// <summary>
        /// Ulozena polozka z editacniho okna: jeji radek v gridu se prekresli z objektu
        /// (ulozena bunka v cache gridu se zahodi).
        /// </summary>
        private void MasterEditForm_ObjectUpdatedEvent(BaseBusinessObject bbo)
        {
            try
            {
                if (bbo == null || dataCollection == null)
                    return;

                for (int i = 0; i < dataCollection.Count; i++)
                {
                    BaseBusinessObject item = dataCollection[i] as BaseBusinessObject;
                    // Items are matched by reference or by primary key, since the edit form may
                    // hand back a different instance of the same record.
                    if (item != null && (item == bbo || item.PrimaryKey == bbo.PrimaryKey))
                    {
                        // The cached cell values are dropped first, so the repaint that follows
                        // reads the updated object.
                        RemoveItemFromGridCache(i);
                        // The collection index can exceed the grid's row count, so only rows that
                        // exist are invalidated.
                        if (i < dgGrid.RowCount)
                            dgGrid.InvalidateRow(i);
                        // Only the first matching row is refreshed.
                        break;
                    }
                }
                UpdateToolbar();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        #region Layout and panel events
        private void gpBackground_Resize(object sender, EventArgs e)
        {
            adjustLblSubtitleWidth();
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            // The right-hand info panel keeps at most half of the grid area.
            if (_infoPanelPosition == InfoPanelPositionEnum.RIGHT && infoPanel.Width > panel1.Width / 2)
                infoPanel.Width = panel1.Width / 2;
        }

        private void BaseCodebook_Resize(object sender, EventArgs e)
        {
            adjustOversizedDetailPanel();
        }

        private void bottomPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking the bottom panel opens the detail, and double-clicking the detail
            // closes it.
            btnDetailOn_Click(sender, e);
        }

        private void gpDetail_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnDetailOff_Click(sender, e);
        }

        private void btnCloseInfo_Click(object sender, EventArgs e)
        {
            InfoPanelVisible = false;
        }

        private void btnShowInfoPanel_Click(object sender, EventArgs e)
        {
            InfoPanelVisible = true;
        }

        /// <summary>
        /// Odkaz informacniho panelu otevre napovedu k tematu codebooku.
        /// </summary>
        private void infoPanel_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(helpTopic))
                    return;
                // Web addresses go to the shell. Any other topic opens in the help file only when
                // one is configured; otherwise nothing happens.
                if (helpTopic.StartsWith("http:") || helpTopic.StartsWith("https:"))
                    System.Diagnostics.Process.Start(helpTopic);
                else if (infrastructure != null && infrastructure.HelpProvider != null && !string.IsNullOrEmpty(infrastructure.HelpProvider.HelpNamespace))
                    Help.ShowHelp(this, infrastructure.HelpProvider.HelpNamespace, HelpNavigator.Topic, helpTopic);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Codebook nebo jeho grid dostal fokus: sdilena nastrojova lista modulu prevezme stav tlacitek.
        /// </summary>
        private void BaseCodebook_Enter(object sender, EventArgs e)
        {
            try
            {
                // Skipped while infrastructure is still unset.
                if (infrastructure != null)
                    UpdateToolbar();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void dgGrid_Enter(object sender, EventArgs e)
        {
            // Focus on the grid takes the same path as focus on the codebook.
            BaseCodebook_Enter(sender, e);
        }

        /// <summary>
        /// Smaze vybrany uzivatelsky rychly filtr (vestavene filtry smazat nelze) a znovu nacte data.
        /// </summary>
        private void ftcFilter_OnFastFilterDeleteClicked(object sender, EventArgs e)
        {
            try
            {
                FastFilter fastFilter = ftcFilter.SelectedFastFilter;
                if (fastFilter == null || fastFilter.BuiltIn)
                    return;

                if (StandardHTMLDialog.Show(
                    infrastructure.LanguageManager.GetString("BaseCodebook.FastFilter.CaptionDelete"),
                    string.Format(infrastructure.LanguageManager.GetString("BaseCodebook.FastFilter.ConfirmDelete"), fastFilter.Name.Replace("<", "&lt;").Replace(">", "&gt;")),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                // The finally block restores the default cursor even when the deletion fails.
                Cursor.Current = Cursors.WaitCursor;
                FilterManager filterManager = (FilterManager)infrastructure.GetObjectFromHashtable(Modules.DesignerInfrastructure.ObjectIdentifier.FilterManager);
                filterManager.DeleteFilter(fastFilter.Filter);

                // Filters are reloaded first, so the deleted one is gone before data is prepared
                // with whatever selection remains. Selection-dependent state is refreshed last.
                LoadFilters();
                DoPrepareData();
                DoGridSelectionChanged();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
    }
}
