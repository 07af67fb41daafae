/*
 * Shows a fixed set of auctions in a read-only grid codebook. PrepareData creates a new sorted
 * auction collection whenever Auctions is set, and ApplyOtherFilters limits its query to those
 * auctions. GetItemFromCollection then returns, for each row, the matching instance held in
 * Auctions rather than the freshly loaded one. Adding, deleting, the grid menu, the context menu
 * and the filter toolbar are all turned off. Editing either opens an AukroMasterEditForm or brings
 * an already open one forward. The add path lets the user pick products, and choosing several of
 * them creates and saves one auction per product without opening an editor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Designer.Codebooks;

using Quaretix.InShop.Designer.GUI.Dialogs;

using Gui = Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;


using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class AuctionsResultCodebook : BaseCodebook
    {
        private AuctionCollection _auctions;


        /// <summary>
        /// The collection's query is limited to the auctions of Auctions (by their unique ids): the
        /// codebook reloads the collection after this. Auctions must be set before this runs.
        /// </summary>
        protected override void ApplyOtherFilters()
        {
            // One OR node is hung on the filter root, with one child condition per auction, so the
            // query matches any listed auction. For example, three auctions give UniqueID = a OR
            // UniqueID = b OR UniqueID = c.
            FilterBindOperator fbo = ((FilterBindOperator)DataCollection.BasicCollection.DynamicSql.FilterRoot).AddFilterOperator(EnumBindOperator.OR);
            for (int i = 0; i < Auctions.Count; i++)
            {
                // The column compared is the constraint the business configuration registers under
                // "UniqueID".
                WhereFilterValue wfv = fbo.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UniqueID"));
                wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                wfv.Value = (Auctions[i] as Auction).UniqueID;
            }
        }

        public AuctionCollection Auctions
        {
            get { return _auctions; }
            set { _auctions = value; }
        }

        /// <summary>
        /// A new collection is created only when Auctions is assigned; otherwise the previous
        /// collection stays. ApplyOtherFilters limits it to Auctions.
        /// </summary>
        public override void PrepareData()
        {
            if (Auctions != null)
            {
                // The previous DataCollection is replaced, so its filters are set up again by
                // ApplyOtherFilters.
                DataCollection = new SortedCollection(
                    new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce"));

            }
        }

        protected override void GridMenuOpen(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the opening event keeps the grid's menu from appearing at all.
            e.Cancel = true;
        }

        /// <summary>
        /// Returns null whenever no new form should be shown: an editor for the row is already
        /// open, the user picked no product, or several auctions were created directly.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            AuctionCodebookEdit auctionEdit = null;

            if (editorMode == EditorModes.Edit)
            {
                // Looks for an open editor by the row's primary key, so one auction never gets two
                // editors. An open one is restored from minimized and activated instead.
                MasterEditForm host = GetOpenedMasterForm((DataCollection[index] as BaseBusinessObject).PrimaryKey);

                if (host != null)
                {
                    if (host.WindowState == FormWindowState.Minimized)
                        host.WindowState = FormWindowState.Normal;
                    host.Activate();
                    return null;
                }

                auctionEdit = new AuctionCodebookEdit();

            }
            else
            {
                // udelat vyber produktu a na zaklade toho udelet create do dane kategorie!
                System.Collections.Generic.List<BaseBusinessObject> lst =
                    CodebookHelper.ShowCodebookForSelection(true, new ProductsCodebook(), InstanceInfo.Infrastructure,
                        InstanceInfo.Infrastructure.InterModuleMethodInvoker,
                        new CodebookParameter("SourceLevel", InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot()));
                if (lst.Count == 0)
                    return null;

                // With exactly one product, the editor opens with that product preset, and the
                // auction is created only through the form.
                if (lst.Count == 1)
                {
                    auctionEdit = new AuctionCodebookEdit();
                    auctionEdit.Product = lst[0] as Quaretix.InShop.BusinessLayer.Product;
                }
                else
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        // With several products, each one becomes a new auction in the active
                        // category and is saved at once. One refresh then shows them all.
                        Auction tmpAuct = InstanceInfo.Instance.ActiveCategory.CreateNewAuction(lst[i] as Product);
                        tmpAuct.Save();
                    }
                    RefreshGrid();
                    return null;
                }

            }

            AukroMasterEditForm ret = new AukroMasterEditForm(GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            ret.Codebook = this;
            ret.DataCollection = DataCollection;
            // Index is passed only outside Add mode, so the index argument is ignored when adding.
            if (editorMode != EditorModes.Add)
                ret.Index = index;
            ret.ClientUserControl = auctionEdit;

            return ret;

        }

        public override void PrepareGUI()
        {
            base.PrepareGUI();
            // The header and the parent form's title use the same language-manager string.
            HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4237);

            if (ParentForm != null)
            {
                ParentForm.StartPosition = FormStartPosition.CenterParent;
                ParentForm.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4237);
            }

            FilterToolbarControl.Visible = false;
        }

        protected override void UpdateContextMenu()
        {
            // Hiding the context menu sits in a try with an empty catch, so any failure here is
            // ignored.
            try
            {
                ContextMenuStrip.Visible = false;
            }
            catch { }

        }

        /// <summary>
        /// Reporting no support for adding or deleting keeps this codebook a viewer of the given
        /// auctions.
        /// </summary>
        public override bool SupportAdd()
        {
            return false;
        }

        public override bool SupportDelete()
        {
            return false;
        }

        /// <summary>
        /// Base refresh runs first, then PrepareData rebuilds the collection. Any exception is
        /// logged through ProtocolSender rather than thrown to the caller.
        /// </summary>
        public override void RefreshGrid()
        {
            try
            {
                base.Refresh();
                base.RefreshGrid();

                PrepareData();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            base.CellValueNeeded(sender, e);
        }

        /// <summary>
        /// The row's auction as Auctions holds it, with the message of its processing (VerifyMessage).
        /// </summary>
        public override BaseBusinessObject GetItemFromCollection(int index)
        {
            BaseBusinessObject item = base.GetItemFromCollection(index);
            // A linear scan by primary key in which the first match wins. If the base item is null
            // or has no match in Auctions, the base item is returned unchanged. For example, a row
            // whose key is 42 yields the Auctions instance with key 42.
            for (int i = 0; item != null && i < Auctions.Count; i++)
                if ((Auctions[i] as Auction).PrimaryKey == item.PrimaryKey)
                    return Auctions[i] as Auction;
            return item;
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Only delegates to the base painting, as CellValueNeeded and Refresh do.
        /// </summary>
        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);
        }
    }
}
