using System;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Spolecny zaklad ciselniku nastaveni obchodu (zeme, meny, sazby DPH, ...): editace polozky
    /// v MasterEditFormu s editacnim controlem ciselniku, jedno okno na polozku, synchronizace jako
    /// nastaveni a ikona polozky v prvnim sloupci.
    /// </summary>
    public abstract class SettingsCodebook : BaseCodebook
    {
        /// <summary>
        /// Typ editacniho controlu (IMasterEditControl) polozky.
        /// </summary>
        protected abstract Type EditControlType { get; }

        /// <summary>
        /// Cislo textu nazvu ciselniku.
        /// </summary>
        protected abstract int HeaderTextID { get; }

        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            if (editorMode == EditorModes.Edit)
            {
                // An item already open in an editor is brought to the front instead of a second one.
                MasterEditForm opened = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                if (opened != null)
                {
                    if (opened.WindowState == FormWindowState.Minimized)
                        opened.WindowState = FormWindowState.Normal;
                    opened.Activate();
                    return null;
                }
            }

            MasterEditForm form = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            form.Codebook = this;
            form.DataCollection = DataCollection;
            if (editorMode != EditorModes.Add)
                form.Index = index;
            form.ClientUserControl = (UserControl)Activator.CreateInstance(EditControlType);
            return form;
        }

        public override void PrepareGUI()
        {
            base.PrepareGUI();
            HeaderText = Infrastructure.LanguageManager.GetString(HeaderTextID);
            InfoPanelPosition = InfoPanelPositionEnum.RIGHT;
            if (ImageList.Images.Count == 0)
                ImageList.Images.Add(Properties.Resources.kostka);
        }

        public override string ModalWindowCaption
        {
            get { return Infrastructure != null ? Infrastructure.LanguageManager.GetString(HeaderTextID) : string.Empty; }
        }

        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();
            syncStructure.SyncType = "SETTINGS";
        }

        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);
            if (e.GridViewCellPaintingEventArgs.ColumnIndex == GetFirstVisibleColumn())
                e.ImageIndex = 0;
        }

        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            base.CellValueNeeded(sender, e);
            // The leading spaces leave room for the icon painted in the first column.
            if (e.ColumnIndex == GetFirstVisibleColumn())
                e.Value = "       " + e.Value;
        }
    }
}
