using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
  /// <summary>
  /// Navigator pruvodce: odkaz na kazdou stranku v poradi pruvodce (LinkData je klic stranky),
  /// aktualni stranka tucne, jiz zobrazene stranky se pamatuji.
  /// </summary>
  public class NaviPanel : UserControl
  {
    /// <summary>
    /// Kliknuti na odkaz stranky.
    /// </summary>
    public event LinkLabelLinkClickedEventHandler linkLabelClick;

    private List<LinkLabel> links = new List<LinkLabel>();
    private List<string> visitedPages = new List<string>();

    public NaviPanel()
    {
      BackColor = Color.Transparent;
      Padding = new Padding(8);
    }

    /// <summary>
    /// Vytvori odkazy na stranky v danem poradi.
    /// </summary>
    public void LinksPrepared(List<IWizardPage> pages)
    {
      Controls.Clear();
      links.Clear();
      visitedPages.Clear();
      int top = Padding.Top;
      foreach (IWizardPage page in pages)
      {
        LinkLabel link = new LinkLabel();
        link.AutoSize = true;
        link.Left = Padding.Left;
        link.Top = top;
        link.Text = page.NavigatorCaption;
        link.Links[0].LinkData = page.PageKey;
        link.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);
        Controls.Add(link);
        links.Add(link);
        top += link.PreferredHeight + 6;
      }
    }

    /// <summary>
    /// Oznaci danou stranku jako aktualni a zobrazenou.
    /// </summary>
    public void refreshLinksState(IWizardPage currentPage)
    {
      if (!visitedPages.Contains(currentPage.PageKey))
        visitedPages.Add(currentPage.PageKey);
      foreach (LinkLabel link in links)
      {
        bool current = (string)link.Links[0].LinkData == currentPage.PageKey;
        link.Font = new Font(Font, current ? FontStyle.Bold : FontStyle.Regular);
        link.LinkVisited = visitedPages.Contains((string)link.Links[0].LinkData);
      }
    }

    /// <summary>
    /// Je co ukladat: uzivatel se dostal dal nez na prvni stranku.
    /// </summary>
    public bool IsToSave()
    {
      return visitedPages.Count > 1;
    }

    /// <summary>
    /// Byly zobrazeny vsechny stranky pruvodce?
    /// </summary>
    public bool AreAllPagesVisited()
    {
      return visitedPages.Count == links.Count;
    }

    private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (linkLabelClick != null)
        linkLabelClick(sender, e);
    }
  }
}
