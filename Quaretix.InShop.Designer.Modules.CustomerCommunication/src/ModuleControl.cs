/*
 * Hosts the customer communication editor: a tree of three message types, a tag group panel above
 * and a subject/body text editor below. Selecting a node points the shared TagGroupControl at that
 * message's tag and builds a new recomendedtexts editor bound to two UserText objects. Leaving a
 * node with unsaved edits asks whether to save, discard or stay. The info panel's visibility is a
 * saved user preference, but the panel shows only when the localized info text is non-empty.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties;
using System.Data;

using Quaretix.InShop.LayoutModule;


namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
   public partial class ModuleControl : UserControl
   {
      #region Fields

      /// <summary>
      /// User preference for the info panel; it is kept even while the panel is forced hidden for
      /// lack of info text.
      /// </summary>
      private bool _infoPanelVisible = true;
      private bool _isInfo = false;

      #endregion

      #region New Fields

      /// <summary>
      /// Created once in UpdateGui and reused for every node; AfterSelect only changes which tag it
      /// selects.
      /// </summary>
      TagGroupControl tagGroupControl = null;
      /// <summary>
      /// Editor for the selected node; null until a node is selected, then replaced with a new
      /// instance on every selection.
      /// </summary>
      recomendedtexts texts = null;

     #endregion

      public ModuleControl()
      {
         InitializeComponent();

         UpdateGui();

         Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip tbStrip = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip();
         toolStrip1.Items.Add(tbStrip);
         DataExchangeStrip.SyncStructure ss = new DataExchangeStrip.SyncStructure();
         ss.DownloadAll = true;
         ss.SyncType = "LAYOUT";
         ss.UploadAll = true;
         ss.UploadChanges = true;
         ss.DownloadChanges = false;
         ss.SyncEnabled = false;
         tbStrip.Infrastructure = InstanceInfo.Infrastructure;
         tbStrip.LoadStrips(ss);

         // Must be assigned before LoadSettings, which passes this list on.
         PropertiesToLoad = "InfoPanelVisible".Split(';');
         LoadSettings();
      }

      #region New Methods


      /// <summary>
      /// Every assignment goes through setInfoPanelVisible, so each change is saved at once.
      /// </summary>
      public bool InfoPanelVisible
      {
         get
         {
            return _infoPanelVisible;
         }
         set
         {
            setInfoPanelVisible(value);
         }
      }

      /// <summary>
      /// Stores and saves the value but applies it only when there is info text. Example: value
      /// false with info text hides the panel and shows the button that brings it back; with
      /// _isInfo false both stay hidden.
      /// </summary>
      private void setInfoPanelVisible(bool value)
      {
         _infoPanelVisible = value;
         if (_isInfo)
         {
            infoPanel1.Visible = value;
            btnShowInfoPanel.Visible = !value;
         }
         SaveSettings();
      }

      /// <summary>
      /// With info text, the panel and its show button are always opposite; without it, both are
      /// hidden.
      /// </summary>
      private void setIsInfo(bool value)
      {
         _isInfo = value;
         if (!_isInfo)
         {
            infoPanel1.Visible = false;
            btnShowInfoPanel.Visible = false;
         }
         else
         {
            btnShowInfoPanel.Visible = !_infoPanelVisible;
            infoPanel1.Visible = _infoPanelVisible;
         }
      }

      /// <summary>
      /// Keyed by the module instance's unique ID, so each instance keeps its own preference.
      /// </summary>
      private void SaveSettings()
      {
               InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString());
      }

      private void LoadSettings()
      {
               InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString(), PropertiesToLoad);
      }

      public string[] PropertiesToLoad { get; set; }

      /// <summary>
      /// tagGroupControl must exist before the first node is selected, because the AfterSelect
      /// handler calls SelectTag on it.
      /// </summary>
      private void UpdateGui()
      {
         tagGroupControl = new TagGroupControl();
         tagGroupControl.Infrastructure = InstanceInfo.Infrastructure;
         tagGroupControl.TagGroupID = "CustomerCommunication";

         // Nodes are addressed by index, so the tree must keep exactly these three nodes in this
         // order.
         treeView1.Nodes[0].Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2528);
         treeView1.Nodes[1].Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2529);
         treeView1.Nodes[2].Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2530);
         treeView1.Nodes[0].ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2523);
         treeView1.Nodes[1].ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2524);
         treeView1.Nodes[2].ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2525);

         treeView1.SelectedNode = treeView1.Nodes[0];

         tagGroupControl.Dock = DockStyle.Fill;
         // Clearing first leaves pTags with a single tag control.
         pTags.Controls.Clear();
         pTags.Controls.Add(tagGroupControl);
         tagGroupControl.Dock = DockStyle.Fill;
         // Tags start hidden; SelectTag in AfterSelect brings up the one for the chosen node.
         tagGroupControl.HideTags();
         tagGroupControl.LoadTags();
         lblHeaderSubtitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.HeaderSubtitle");
         infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.InfoText");
         tagGroupControl.InfoPanel = infoPanel1;
         tagGroupControl.FixedInfoText = InstanceInfo.Infrastructure.LanguageManager.GetString("CustomerCommunication.FixedInfoText");
         // Empty or missing info text turns the info panel off, whatever the saved preference.
         setIsInfo(!String.IsNullOrEmpty(infoPanel1.Text));



      }

      /// <summary>
      /// False before any node is selected, since texts is still null.
      /// </summary>
      public bool DataChanged()
      {
         return (texts != null && texts.Changed);
      }

      public void UpdateData()
      {
         if (DataChanged()) texts.UpdateObjectData();
      }


      /// <summary>
      /// Each branch follows one pattern with its own tag name and UserText keys: select the tag,
      /// clear pText, build a new editor, bind subject and body, then fill it. The previous editor
      /// is dropped here, so saving must happen earlier in BeforeSelect.
      /// </summary>
      private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
      {
         if (e.Node == treeView1.Nodes[0])
        {
               tagGroupControl.SelectTag("ProductQueryForm");
               pText.Visible = true;
               pText.Controls.Clear();
               texts = new recomendedtexts();
               try
               {
                  //Text
                  texts.SubjectUserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, "ProductQueryFormSubject");
                  texts.BodyUserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, "ProductQueryFormNote");
                  pText.Controls.Add(texts);
                  texts.Dock = DockStyle.Fill;
                  // UpdateGui only bolds the labels; UpdateGuiData then loads the stored texts
                  // without marking the editor changed, so a newly opened node starts with Changed
                  // false.
                  texts.UpdateGui();
                  texts.UpdateGuiData();
               }
               catch (Exception ee)
               {

               }
         }
         else
            if (e.Node == treeView1.Nodes[1])
            {
               tagGroupControl.SelectTag("BetterPriceForm");
               pText.Visible = true;
               pText.Controls.Clear();
               texts = new recomendedtexts();
               try
               {
                  //Text
                  texts.SubjectUserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, "BetterPriceFormSubject");
                  texts.BodyUserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, "BetterPriceFormNote");
                  pText.Controls.Add(texts);
                  texts.Dock = DockStyle.Fill;
                  texts.UpdateGui();
                  texts.UpdateGuiData();
               }
               catch (Exception ee)
               {

               }
            }
            else
               if (e.Node == treeView1.Nodes[2])
               {
                  tagGroupControl.SelectTag("ProductRecomendation");
                  pText.Visible = true;
                  pText.Controls.Clear();
                  texts = new recomendedtexts();
                  try
                  {
                     //Text
                     texts.SubjectUserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, "RecommendProductSubject");
                     texts.BodyUserText = new Quaretix.InShop.LayoutModule.UserText(InstanceInfo.Infrastructure.BusinessCore, "RecommendProductBody");
                     pText.Controls.Add(texts);
                     texts.Dock = DockStyle.Fill;
                     texts.UpdateGui();
                     texts.UpdateGuiData();
                  }
                  catch (Exception ee)
                  {

                  }
               }
      }

      private void label1_Resize(object sender, EventArgs e)
      {

      }


      private void c_Resize(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Runs while texts still belongs to the old node, the last point at which its edits can be
      /// saved.
      /// </summary>
      private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
      {
         if ((texts != null) && (texts.Changed))
         {
            // Yes saves the old node's texts; No lets the selection proceed and the edits are lost
            // when AfterSelect replaces the editor; Cancel keeps the current node.
            switch (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2526), InstanceInfo.Infrastructure.LanguageManager.GetString(2527), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
               case DialogResult.Yes:
                  {
                     texts.UpdateObjectData();
                     break;
                  }
               case DialogResult.Cancel:
                  {
                     e.Cancel = true;
                     break;
                  }
            }
         }


      }

      private void pTags_Paint(object sender, PaintEventArgs e)
      {

      }

      /// <summary>
      /// Both handlers go through InfoPanelVisible so the toggle is saved.
      /// </summary>
      private void btnShowInfoPanel_Click(object sender, EventArgs e)
      {
         InfoPanelVisible = true;
      }

      private void infoPanel1_CloseClicked(object sender, EventArgs e)
      {
         InfoPanelVisible = false;
      }
      #endregion


   }
}
