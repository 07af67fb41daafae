/*
 * Extends the master edit form with a button that checks the auction being edited against the
 * auction provider and reports the result in a localized message box. The constructor builds the
 * button first and then localizes its caption. The click handler acts only when the form's
 * codebook is an auctions codebook and the client control's current item is an Auction.
 * VerifyEnabled lets callers switch the button on or off.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro {
    public class AukroMasterEditForm : MasterEditForm {
        public AukroMasterEditForm(string name, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, EditorModes editorMode)
            : base(name, infrastructure, invoker, editorMode) {

            // InitializeComponents must run before UpdateGui, because UpdateGui writes the caption
            // of the button created here; in the reverse order the field would still be null.
            InitializeComponents();
            UpdateGui();
        }

        private void InitializeComponents() {
            this.btnVerifyAuction = new Button();

            // Anchored bottom-left so the button stays near the lower-left corner when the form
            // resizes; the placeholder caption set below is replaced by UpdateGui.
            this.btnVerifyAuction.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnVerifyAuction.Location = new System.Drawing.Point(4, 137);
            this.btnVerifyAuction.Name = "btnVerifyAuction";
            this.btnVerifyAuction.Size = new System.Drawing.Size(75, 23);
            this.btnVerifyAuction.TabIndex = 12;
            this.btnVerifyAuction.Text = "button1";
            this.btnVerifyAuction.UseVisualStyleBackColor = true;
            this.btnVerifyAuction.Click += new EventHandler(btnVerifyAuction_Click);
            this.Controls.Add(this.btnVerifyAuction);
        }

        void btnVerifyAuction_Click(object sender, EventArgs e) {
            AuctionsCodebook auctionsCodebook = Codebook as AuctionsCodebook;
            if (auctionsCodebook != null) {
                Auction auction = (ClientUserControl as AuctionCodebookEdit).ActualItem as Auction;
                if (auction != null) {
                    // A new connector is built on each click from the business core and the
                    // instance's auction provider, and it gets the shop domain as its url before
                    // verification runs.
                    AukroConnector provider = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);
                    provider.url = AuctionsCodebook.GetShopDomain();
                    (Codebook as AuctionsCodebook).VerifyAuction(provider, auction);
                    // The outcome is read back from the same auction object after VerifyAuction
                    // returns. Success shows one localized string; failure inserts VerifyMessage
                    // into another localized format string.
                    if ((bool)auction.IsVerified)
                        System.Windows.Forms.MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4182));
                    else
                        System.Windows.Forms.MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4183), auction.VerifyMessage));
                }
            }
        }

        public bool VerifyEnabled {
            get {
                return this.btnVerifyAuction.Enabled;
            }
            set {
                this.btnVerifyAuction.Enabled = value;
            }
        }

        private Button btnVerifyAuction;

        private void UpdateGui() {
            this.btnVerifyAuction.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4181);
        }
    }
}
