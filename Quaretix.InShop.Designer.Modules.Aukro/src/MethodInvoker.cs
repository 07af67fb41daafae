  namespace Quaretix.InShop.Designer.Modules.Aukro
{
  using System;
  using System.Text;
  using System.Windows.Forms;
  using Quaretix.InShop.BusinessLayer;
  using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
  using Quaretix.InShop.Designer.Modules.Actions;
  using Quaretix.InShop.Designer.Modules.Menu;
  using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;

  /// <summary>
  /// Trida pro zpracovani volani metody
  /// </summary>
  public class MethodInvoker : ModuleMethodInvoker
  {

    /// <summary>
    /// vyvolano pri vyberu produktu v menu
    /// </summary>
    /// <param name="menuItemInfo"></param>
    public void OnMenuItemClick(MenuItemInfo menuItemInfo)
    {
    }

    /// <summary>
    /// vyvolano v pri vyberu uzlu v obsahu
    /// </summary>
    /// <param name="treeItemInfo"></param>
    public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
    {
      int nodeID = treeItemInfo.ItemID;
      InstanceInfo.Instance.CreateTab(nodeID);
    }
    /// <summary>
    /// Volano pri zobrazeni DockPanelu v dokovaci casti hlavniho formulare
    /// </summary>
    /// <param name="dpi"></param>
    public void OnDockPanelShow(DockPanelInfo dpi)
    {
    }
    /// <summary>
    /// Volano pri skryti DockPanelu v dokovaci casti hlavniho formulare
    /// </summary>
    /// <param name="dpi"></param>
    public void OnDockPanelHide(DockPanelInfo dpi)
    {
    }
    /// <summary>
    /// Volano pri obnoveni zavreneho DockPanelu v dokovaci casti hlavniho formulare
    /// </summary>
    /// <param name="dpi"></param>
    public void OnDockPanelClosed(DockPanelInfo dpi)
    {
    }
    /// <summary>
    /// Volano pri obnoveni DockPanelu v dokovaci casti hlavniho formulare
    /// </summary>
    /// <param name="dpi"></param>
    public void OnDockPanelReopened(DockPanelInfo dpi)
    {
    }
    /// <summary>
    /// Volano po uchopeni a pripnuti DockPanelu v dokovaci casti hlavniho formulare
    /// </summary>
    /// <param name="dpi"></param>
    public void OnDockPanelPinnedUp(DockPanelInfo dpi)
    {
    }

    /// <summary>
    /// Volano pri aktivaci jazyka
    /// </summary>
    /// <param name="language"></param>
    public void ActiveLanguageChanged(Language language)
    {
    }

    /// <summary>
    /// volano v pripade rekonstrukce strukruty kategorii. 
    /// </summary>
    public void RefreshCategoryTree()
    {
    }

    /// <summary>
    /// Volano v pripade pozadavku o refresh cele aplikace/
    /// </summary>
    public void Refresh()
    {
      if (InstanceInfo.Instance != null)
      {
        InstanceInfo.Instance.RefreshCodeBooks();
      }
    }

    /// <summary>
    /// Creates one auction per product in the category chosen by the user. Products that are
    /// already in an active auction ask for confirmation first.
    /// </summary>
    public void CreateAuctions(ProductCollection products)
    {
      AuctionCategory ac = AuctionCategorySelectorHelper.ShowDialog();
      if (ac != null)
      {
        Auction NewAuction;
        AuctionProvider Provider = ac.Provider;
        MemoryDialogResult dlgMsg=MemoryDialogResult.None;
        WaitFormHelper helper = new WaitFormHelper(InstanceInfo.Infrastructure, false);
				helper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4240));
        // The bar is set to i before each product is processed, so it never reaches the maximum of
        // products.Count.
        helper.SetProgressBarMaxValue(products.Count);
        helper.SetProgressBarValue(0);
        helper.Show();
        try
        {
          for (int i = 0; i < products.Count; i++)
          {
            helper.SetProgressBarValue(i);
            bool allowCreation = true;
            Product CurrentProduct =products[i] as Product;
            if (Provider.ProductInActiveAuction(CurrentProduct.IDProduct))
            {
              string Msg= InstanceInfo.Infrastructure.LanguageManager.GetString(4235);
              // Once the user answers "yes to all" or "no to all", the question is not asked again
              // and that answer applies to the rest.
              if (dlgMsg != MemoryDialogResult.YesToAll && dlgMsg != MemoryDialogResult.NoToAll)
              {
                Msg = string.Format(Msg, CurrentProduct.Name);
                dlgMsg = StandardHTMLDialog.Show(Application.ProductName, Msg, MemoryBoxButtons.YesNoAll, null, MessageBoxIcon.Information);
              }
              // A plain Yes or No applies only to the current product. The next product in an
              // active auction asks again.
              if (dlgMsg == MemoryDialogResult.No || dlgMsg == MemoryDialogResult.NoToAll)
                allowCreation = false;
            }
            if(allowCreation)
            {
              NewAuction = ac.CreateNewAuction(products[i] as Product);
              // The template is applied to the description before the first save.
              AuctionsCodebook.UpdateDescriptionByTemplate(NewAuction);
              NewAuction.Save();
            }
          }
        }
        finally
        {
          helper.Hide();
          helper.Dispose();
        }
        // If the user answers Yes, another module is asked to show a tree item; the module, the
        // method target and the item are given by the fixed GUIDs and number.
        DialogResult dlg = StandardHTMLDialog.Show(string.Empty, InstanceInfo.Infrastructure.LanguageManager.GetString(4208), MessageBoxButtons.YesNo);
        if (dlg == DialogResult.Yes)
        {
          InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}"), "ShowTreeItem", new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}"), 151001);
        }
      }
    }

  }
}
