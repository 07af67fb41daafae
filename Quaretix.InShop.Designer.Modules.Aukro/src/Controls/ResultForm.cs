/*
 * Shows a modal result dialog with a caption, a message, an optional system icon, and buttons for
 * viewing a protocol file and listing auctions with their verification messages. ShowForm creates
 * the form, fills its properties and returns whatever ShowDialog returns. The Auctions dictionary
 * links auction identifiers to messages. The send-auctions handler looks up each identifier, marks
 * each auction it finds as verified with its message, and lists them in a modal codebook. Paint
 * draws a vertical gradient background and then the icon chosen by MessageBoxIcon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Designer.Modules.Exchange;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls {

  public partial class ResultForm : Form {

    private MessageBoxIcon messageBoxIcon;
    /// <summary>
    /// Client coordinates of the painted icon. The designer places the message label at x = 72, so
    /// the icon sits to the left of the text.
    /// </summary>
    private Point messageBoxIconPosition = new Point(10, 15);
    private string protocol;
    /// <summary>
    /// If this stays null, the send-auctions button does nothing when clicked.
    /// </summary>
    private Dictionary<string, string> auctions;    // key = auction identifier, value = verification message

    public ResultForm() {
      InitializeComponent();
      // Must run after InitializeComponent, because the buttons exist only from then on. It
      // replaces the designer captions with localized ones.
      UpdateGui();      
    }
    
    public MessageBoxIcon MessageBoxIcon {
      get { return messageBoxIcon; }
      set { messageBoxIcon = value; }
    }

    public string Protocol {
      get { return protocol; }
      set { protocol = value; }
    }

    /// <summary>
    /// Blocks until the dialog closes. btnClose has DialogResult Cancel and is also the
    /// AcceptButton, so closing with it or with Enter returns Cancel.
    /// </summary>
    public static DialogResult ShowForm(string Caption, string Text, bool ShowProtocol, bool ShowAuctionsButton, Dictionary<string, string> data, string Protocol, MessageBoxIcon messageBoxIcon) {
      ResultForm f = new ResultForm();
      f.MessageBoxIcon = messageBoxIcon;
      f.Title = Caption;
      f.Message = Text;
      f.Protocol = Protocol;
      // Set before ShowDialog, so the button is already hidden the first time the form appears.
      f.btnSendAuctions.Visible = ShowAuctionsButton;
      f.Auctions = data;
      return f.ShowDialog();
    }

    public Dictionary<string, string> Auctions {
      get { return auctions; }
      set { auctions = value; }
    }

    public string Title {
      get { return this.Text; }
      set { this.Text = value; }
    }

    public string Message {
      get { return this.label.Text; }
      set { this.label.Text = value; }
    }

    // ----------------------------------------------------------
    // F U N C T I O N S
    // ==========================================================

    // Update
    private void UpdateGui() {
      // Button captions come from the language manager by numeric string key.
      btnShowProtocol.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4195);
      btnSendAuctions.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4194);
      btnClose.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(74);
    }
    
    // ----------------------------------------------------------
    // E V E N T S
    // ==========================================================

    // btnShowProtocol
    private void btnShowProtocol_Click(object sender, EventArgs e) {
      ProtocolForm form = new ProtocolForm(InstanceInfo.Infrastructure.LanguageManager);
      // Protocol is passed on as the file the protocol form shows, and that form opens modally,
      // owned by this dialog.
      form.ProtocolFile = Protocol;
      form.ShowDialog(this);
    }

    // btnSendAuctions
    private void btnSendAuctions_Click(object sender, EventArgs e) {
      if (Auctions != null) {
        Auction auction;
        // The collection is marked as manually filled. Its only contents are the auctions added in
        // the loop below.
        AuctionCollection collection = new AuctionCollection(InstanceInfo.Infrastructure.BusinessCore, "aukce");
        collection.ManuallyFilled = true;

        foreach (string key in Auctions.Keys) {
          // Identifiers with no matching auction are skipped without notice, so the codebook may
          // list fewer auctions than the dictionary holds, or none.
          auction = InstanceInfo.Instance.AukroModule.GetAuction(key);
          if (auction != null) {
            // setup errors handling => show to user in dialog
            auction.IsVerified = true;
            // The dictionary value becomes the auction's verification message, which the codebook
            // then shows.
            auction.VerifyMessage = Auctions[key];
            collection.Add(auction);
          }
        }

        AuctionsResultCodebook cb = new AuctionsResultCodebook();
        cb.Auctions = collection;
        cb.ShowAsModal = true;
        CodebookHelper.ShowCodebook(cb, InstanceInfo.Infrastructure, InstanceInfo.Invoker);
      }
    }

    // Paint
    private void ResultForm_Paint(object sender, PaintEventArgs e) {
      // backgorund
      e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(
                               ((Form)sender).ClientRectangle, SystemColors.ControlLightLight, SystemColors.ControlLight, 90f),
                               ((Form)sender).ClientRectangle);

      // icon
      Icon icon = null;
      // Hand, Stop, Exclamation and Asterisk have the same values as Error, Warning and
      // Information, so they select the same icons. None leaves icon null, and nothing is drawn.
      switch (MessageBoxIcon) {
        case MessageBoxIcon.None:
          break;
        case MessageBoxIcon.Error:
          icon = System.Drawing.Icon.FromHandle(SystemIcons.Error.Handle);
          break;
        case MessageBoxIcon.Information:
          icon = System.Drawing.Icon.FromHandle(SystemIcons.Information.Handle);
          break;
        case MessageBoxIcon.Question:
          icon = System.Drawing.Icon.FromHandle(SystemIcons.Question.Handle);
          break;
        case MessageBoxIcon.Warning:
          icon = System.Drawing.Icon.FromHandle(SystemIcons.Warning.Handle);
          break;
      }
      if (icon != null) e.Graphics.DrawIcon(icon, messageBoxIconPosition.X, messageBoxIconPosition.Y);
    }
  }
}
