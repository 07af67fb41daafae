/*
 * Provides a settings page for a social-networks section of a shop layout. LoadSettings reads the
 * "SocialNetworks" tag group from the LayoutModule and copies the FacebookProfile and LikeButton
 * tag values into the check boxes, radio buttons, text boxes and position combo. SaveSettings
 * writes those values back and saves the group. While loading, the eventsDisabled flag stops
 * change handlers from marking the page dirty. After loading, every edit goes through ChangeData,
 * which sets the local and shared dirty flags, recolours required fields and regenerates the
 * preview page shown in the embedded browser. Help icons share handlers that swap their image on
 * hover and fill the visible tab's info panel with localized text. LayoutModule must be assigned
 * before LoadSettings runs, and SaveSettings writes layout values only after a load has found the
 * tag group.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.ExternalToolsSupport;

namespace Quaretix.InShop.Designer.Modules.Marketing
{
    public class SocialNetworks : UserControl, ISettingsInterface
    {
        /// <summary>
        /// Set by ChangeData and cleared only when SaveSettings has a tag group to write; exposed
        /// through DataChanged.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// Supplied by the host through the LayoutModule property; LoadSettings dereferences it
        /// without a null check, so it must be set before loading.
        /// </summary>
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        /// <summary>
        /// Set by LoadSettings; while it is null, SaveSettings stores only the per-user settings
        /// and writes nothing to the layout.
        /// </summary>
        private TagGroups tagGroups = null;
        /// <summary>
        /// Null when the group has no FacebookProfile tag; the profile panel is then disabled and
        /// its controls are not saved.
        /// </summary>
        private Tag tagProfile = null;
        /// <summary>
        /// Null when the group has no LikeButton tag; the sharing panel is then disabled and its
        /// controls are not saved.
        /// </summary>
        private Tag tagLiking = null;
        /// <summary>
        /// True only inside LoadSettings's try block, so values assigned there do not call
        /// ChangeData or save user settings from the handlers.
        /// </summary>
        private bool eventsDisabled = false;
        //=================================================
        private String[] _SaveProperties;
        #region Constructor - Destructor

        public SocialNetworks()
        {
            components = null;
            // Semicolon-separated property paths restored per user by LoadUserSettings; only the
            // visibility of the two info panels is remembered.
            string lProperties = "infoPanelProfile.Visible;infoPanelLike.Visible";
            this._SaveProperties = lProperties.Split(new char[] { ';' });
            InitializeComponent();
        }

        /// <summary>
        /// Disposing the designer container releases the tooltip it owns; child controls are
        /// released through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Holds the components that are not child controls; here that is only the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tbControl;
        private System.Windows.Forms.TabPage tpFacebookProfile;
        private System.Windows.Forms.TabPage tbILikeBox;
        private System.Windows.Forms.CheckBox chbShowProfile;
        private System.Windows.Forms.Panel pnFaceobookProfile;
        private AVLabeledEdit eProfileUrl;
        private System.Windows.Forms.TextBox txCustomSkinCode;
        private System.Windows.Forms.RadioButton rbCustomSkin;
        private System.Windows.Forms.RadioButton rbStandardSkin;
        private System.Windows.Forms.GroupBox gbShowProfileSkin;
        private System.Windows.Forms.Label lPosition;
        private AVComboBox cbPosition;
        private System.Windows.Forms.RadioButton rbWithFaces;
        private System.Windows.Forms.WebBrowser wbThumbnail;
        private System.Windows.Forms.Label lThumbProfile;
        private System.Windows.Forms.CheckBox chbShowILike;
        private System.Windows.Forms.TextBox txCustomLikeCode;
        private System.Windows.Forms.RadioButton rbCustomLike;
        private System.Windows.Forms.Panel pStandardLike;
        private System.Windows.Forms.CheckBox chbLikeFacebook;
        private System.Windows.Forms.CheckBox chbLikeTweet;
        private System.Windows.Forms.CheckBox chbLikeGoogle;
        private System.Windows.Forms.RadioButton rbStandardLike;
        private System.Windows.Forms.Panel pnLikeThis;
        private InfoPanel infoPanelLike;
        private System.Windows.Forms.Panel pnProfile;
        private InfoPanel infoPanelProfile;
        private System.Windows.Forms.PictureBox hlpShowFaceobbokProfile;
        private System.Windows.Forms.PictureBox hlpProfilePosition;
        private System.Windows.Forms.PictureBox hlpFacebookLink;
        private System.Windows.Forms.PictureBox hlpCustomSkin;
        private System.Windows.Forms.PictureBox hlpWithFaces;
        private System.Windows.Forms.PictureBox hlpStandardBox;
        private System.Windows.Forms.PictureBox hlpCustomLike;
        private System.Windows.Forms.PictureBox hlpShowStandardButtons;
        private System.Windows.Forms.PictureBox hlpShowLikeOnDetail;
        private System.Windows.Forms.Panel pnLikeSett;
        private System.Windows.Forms.RichTextBox txDescription;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Builds two tabs, each with a scrollable settings panel and an info panel docked to the
        /// right. The detail panels pnFaceobookProfile and pnLikeSett start disabled until their
        /// check boxes enable them. All help icons share the three pictureBox6 handlers. The three
        /// skin radios share one handler, as do the two like-mode radios and the three share-button
        /// check boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SocialNetworks));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbControl = new System.Windows.Forms.TabControl();
            this.tpFacebookProfile = new System.Windows.Forms.TabPage();
            this.pnProfile = new System.Windows.Forms.Panel();
            this.hlpShowFaceobbokProfile = new System.Windows.Forms.PictureBox();
            this.chbShowProfile = new System.Windows.Forms.CheckBox();
            this.pnFaceobookProfile = new System.Windows.Forms.Panel();
            this.hlpProfilePosition = new System.Windows.Forms.PictureBox();
            this.hlpFacebookLink = new System.Windows.Forms.PictureBox();
            this.wbThumbnail = new System.Windows.Forms.WebBrowser();
            this.lThumbProfile = new System.Windows.Forms.Label();
            this.gbShowProfileSkin = new System.Windows.Forms.GroupBox();
            this.hlpCustomSkin = new System.Windows.Forms.PictureBox();
            this.hlpWithFaces = new System.Windows.Forms.PictureBox();
            this.hlpStandardBox = new System.Windows.Forms.PictureBox();
            this.rbWithFaces = new System.Windows.Forms.RadioButton();
            this.rbStandardSkin = new System.Windows.Forms.RadioButton();
            this.rbCustomSkin = new System.Windows.Forms.RadioButton();
            this.txCustomSkinCode = new System.Windows.Forms.TextBox();
            this.lPosition = new System.Windows.Forms.Label();
            this.tbILikeBox = new System.Windows.Forms.TabPage();
            this.pnLikeThis = new System.Windows.Forms.Panel();
            this.pnLikeSett = new System.Windows.Forms.Panel();
            this.rbStandardLike = new System.Windows.Forms.RadioButton();
            this.hlpShowStandardButtons = new System.Windows.Forms.PictureBox();
            this.hlpCustomLike = new System.Windows.Forms.PictureBox();
            this.pStandardLike = new System.Windows.Forms.Panel();
            this.chbLikeFacebook = new System.Windows.Forms.CheckBox();
            this.chbLikeTweet = new System.Windows.Forms.CheckBox();
            this.chbLikeGoogle = new System.Windows.Forms.CheckBox();
            this.rbCustomLike = new System.Windows.Forms.RadioButton();
            this.txCustomLikeCode = new System.Windows.Forms.TextBox();
            this.hlpShowLikeOnDetail = new System.Windows.Forms.PictureBox();
            this.chbShowILike = new System.Windows.Forms.CheckBox();
            this.txDescription = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbPosition = new AVComboBox();
            this.eProfileUrl = new AVLabeledEdit();
            this.infoPanelProfile = new InfoPanel();
            this.infoPanelLike = new InfoPanel();
            this.panel1.SuspendLayout();
            this.tbControl.SuspendLayout();
            this.tpFacebookProfile.SuspendLayout();
            this.pnProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowFaceobbokProfile)).BeginInit();
            this.pnFaceobookProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpProfilePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpFacebookLink)).BeginInit();
            this.gbShowProfileSkin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomSkin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpWithFaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpStandardBox)).BeginInit();
            this.tbILikeBox.SuspendLayout();
            this.pnLikeThis.SuspendLayout();
            this.pnLikeSett.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowStandardButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomLike)).BeginInit();
            this.pStandardLike.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowLikeOnDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tbControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 47);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panel1.Size = new System.Drawing.Size(890, 549);
            this.panel1.TabIndex = 28;
            // 
            // tbControl
            // 
            this.tbControl.Controls.Add(this.tpFacebookProfile);
            this.tbControl.Controls.Add(this.tbILikeBox);
            this.tbControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbControl.Location = new System.Drawing.Point(0, 10);
            this.tbControl.Name = "tbControl";
            this.tbControl.SelectedIndex = 0;
            this.tbControl.Size = new System.Drawing.Size(890, 539);
            this.tbControl.TabIndex = 0;
            // 
            // tpFacebookProfile
            // 
            this.tpFacebookProfile.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tpFacebookProfile.Controls.Add(this.pnProfile);
            this.tpFacebookProfile.Controls.Add(this.infoPanelProfile);
            this.tpFacebookProfile.Location = new System.Drawing.Point(4, 22);
            this.tpFacebookProfile.Name = "tpFacebookProfile";
            this.tpFacebookProfile.Padding = new System.Windows.Forms.Padding(3);
            this.tpFacebookProfile.Size = new System.Drawing.Size(882, 513);
            this.tpFacebookProfile.TabIndex = 0;
            this.tpFacebookProfile.Text = "Faceobook profil";
            this.tpFacebookProfile.SizeChanged += new System.EventHandler(this.tpFacebookProfile_SizeChanged);
            // 
            // pnProfile
            // 
            this.pnProfile.AutoScroll = true;
            this.pnProfile.AutoScrollMinSize = new System.Drawing.Size(629, 400);
            this.pnProfile.Controls.Add(this.pnFaceobookProfile);
            this.pnProfile.Controls.Add(this.hlpShowFaceobbokProfile);
            this.pnProfile.Controls.Add(this.chbShowProfile);
            this.pnProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnProfile.Location = new System.Drawing.Point(3, 3);
            this.pnProfile.Name = "pnProfile";
            this.pnProfile.Size = new System.Drawing.Size(649, 507);
            this.pnProfile.TabIndex = 2;
            this.pnProfile.SizeChanged += new System.EventHandler(this.pnProfile_SizeChanged);
            // 
            // hlpShowFaceobbokProfile
            // 
            this.hlpShowFaceobbokProfile.Image = ((System.Drawing.Image)(resources.GetObject("hlpShowFaceobbokProfile.Image")));
            this.hlpShowFaceobbokProfile.Location = new System.Drawing.Point(5, 19);
            this.hlpShowFaceobbokProfile.Margin = new System.Windows.Forms.Padding(0);
            this.hlpShowFaceobbokProfile.Name = "hlpShowFaceobbokProfile";
            this.hlpShowFaceobbokProfile.Size = new System.Drawing.Size(14, 14);
            this.hlpShowFaceobbokProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpShowFaceobbokProfile.TabIndex = 13;
            this.hlpShowFaceobbokProfile.TabStop = false;
            this.hlpShowFaceobbokProfile.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpShowFaceobbokProfile.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpShowFaceobbokProfile.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // chbShowProfile
            // 
            this.chbShowProfile.AutoSize = true;
            this.chbShowProfile.Location = new System.Drawing.Point(21, 19);
            this.chbShowProfile.Name = "chbShowProfile";
            this.chbShowProfile.Size = new System.Drawing.Size(203, 17);
            this.chbShowProfile.TabIndex = 0;
            this.chbShowProfile.Text = "Zobrazovat odkaz na Facebook profil";
            this.chbShowProfile.UseVisualStyleBackColor = true;
            this.chbShowProfile.CheckedChanged += new System.EventHandler(this.chbShowProfile_CheckedChanged);
            // 
            // pnFaceobookProfile
            // 
            this.pnFaceobookProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnFaceobookProfile.Controls.Add(this.hlpProfilePosition);
            this.pnFaceobookProfile.Controls.Add(this.hlpFacebookLink);
            this.pnFaceobookProfile.Controls.Add(this.wbThumbnail);
            this.pnFaceobookProfile.Controls.Add(this.lThumbProfile);
            this.pnFaceobookProfile.Controls.Add(this.gbShowProfileSkin);
            this.pnFaceobookProfile.Controls.Add(this.lPosition);
            this.pnFaceobookProfile.Controls.Add(this.cbPosition);
            this.pnFaceobookProfile.Controls.Add(this.eProfileUrl);
            this.pnFaceobookProfile.Enabled = false;
            this.pnFaceobookProfile.Location = new System.Drawing.Point(3, 36);
            this.pnFaceobookProfile.Name = "pnFaceobookProfile";
            this.pnFaceobookProfile.Size = new System.Drawing.Size(648, 468);
            this.pnFaceobookProfile.TabIndex = 1;
            this.pnFaceobookProfile.SizeChanged += new System.EventHandler(this.pnFaceobookProfile_SizeChanged);
            // 
            // hlpProfilePosition
            // 
            this.hlpProfilePosition.Image = ((System.Drawing.Image)(resources.GetObject("hlpProfilePosition.Image")));
            this.hlpProfilePosition.Location = new System.Drawing.Point(278, 106);
            this.hlpProfilePosition.Margin = new System.Windows.Forms.Padding(0);
            this.hlpProfilePosition.Name = "hlpProfilePosition";
            this.hlpProfilePosition.Size = new System.Drawing.Size(14, 14);
            this.hlpProfilePosition.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpProfilePosition.TabIndex = 14;
            this.hlpProfilePosition.TabStop = false;
            this.hlpProfilePosition.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpProfilePosition.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpProfilePosition.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // hlpFacebookLink
            // 
            this.hlpFacebookLink.Image = ((System.Drawing.Image)(resources.GetObject("hlpFacebookLink.Image")));
            this.hlpFacebookLink.Location = new System.Drawing.Point(336, 44);
            this.hlpFacebookLink.Margin = new System.Windows.Forms.Padding(0);
            this.hlpFacebookLink.Name = "hlpFacebookLink";
            this.hlpFacebookLink.Size = new System.Drawing.Size(14, 14);
            this.hlpFacebookLink.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpFacebookLink.TabIndex = 13;
            this.hlpFacebookLink.TabStop = false;
            this.hlpFacebookLink.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpFacebookLink.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpFacebookLink.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // wbThumbnail
            // 
            this.wbThumbnail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wbThumbnail.IsWebBrowserContextMenuEnabled = false;
            this.wbThumbnail.Location = new System.Drawing.Point(368, 42);
            this.wbThumbnail.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbThumbnail.Name = "wbThumbnail";
            this.wbThumbnail.ScrollBarsEnabled = false;
            this.wbThumbnail.Size = new System.Drawing.Size(276, 402);
            this.wbThumbnail.TabIndex = 9;
            this.wbThumbnail.WebBrowserShortcutsEnabled = false;
            this.wbThumbnail.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // lThumbProfile
            // 
            this.lThumbProfile.AutoSize = true;
            this.lThumbProfile.Location = new System.Drawing.Point(415, 26);
            this.lThumbProfile.Name = "lThumbProfile";
            this.lThumbProfile.Size = new System.Drawing.Size(119, 13);
            this.lThumbProfile.TabIndex = 8;
            this.lThumbProfile.Text = "Náhled odkazu na profil";
            // 
            // gbShowProfileSkin
            // 
            this.gbShowProfileSkin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbShowProfileSkin.Controls.Add(this.hlpCustomSkin);
            this.gbShowProfileSkin.Controls.Add(this.hlpWithFaces);
            this.gbShowProfileSkin.Controls.Add(this.hlpStandardBox);
            this.gbShowProfileSkin.Controls.Add(this.rbWithFaces);
            this.gbShowProfileSkin.Controls.Add(this.rbStandardSkin);
            this.gbShowProfileSkin.Controls.Add(this.rbCustomSkin);
            this.gbShowProfileSkin.Controls.Add(this.txCustomSkinCode);
            this.gbShowProfileSkin.Location = new System.Drawing.Point(18, 146);
            this.gbShowProfileSkin.MinimumSize = new System.Drawing.Size(348, 50);
            this.gbShowProfileSkin.Name = "gbShowProfileSkin";
            this.gbShowProfileSkin.Size = new System.Drawing.Size(348, 298);
            this.gbShowProfileSkin.TabIndex = 7;
            this.gbShowProfileSkin.TabStop = false;
            this.gbShowProfileSkin.Text = "Způsob zobrazení";
            // 
            // hlpCustomSkin
            // 
            this.hlpCustomSkin.Image = ((System.Drawing.Image)(resources.GetObject("hlpCustomSkin.Image")));
            this.hlpCustomSkin.Location = new System.Drawing.Point(14, 79);
            this.hlpCustomSkin.Margin = new System.Windows.Forms.Padding(0);
            this.hlpCustomSkin.Name = "hlpCustomSkin";
            this.hlpCustomSkin.Size = new System.Drawing.Size(14, 14);
            this.hlpCustomSkin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpCustomSkin.TabIndex = 17;
            this.hlpCustomSkin.TabStop = false;
            this.hlpCustomSkin.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpCustomSkin.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpCustomSkin.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // hlpWithFaces
            // 
            this.hlpWithFaces.Image = ((System.Drawing.Image)(resources.GetObject("hlpWithFaces.Image")));
            this.hlpWithFaces.Location = new System.Drawing.Point(14, 56);
            this.hlpWithFaces.Margin = new System.Windows.Forms.Padding(0);
            this.hlpWithFaces.Name = "hlpWithFaces";
            this.hlpWithFaces.Size = new System.Drawing.Size(14, 14);
            this.hlpWithFaces.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpWithFaces.TabIndex = 16;
            this.hlpWithFaces.TabStop = false;
            this.hlpWithFaces.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpWithFaces.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpWithFaces.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // hlpStandardBox
            // 
            this.hlpStandardBox.Image = ((System.Drawing.Image)(resources.GetObject("hlpStandardBox.Image")));
            this.hlpStandardBox.Location = new System.Drawing.Point(14, 33);
            this.hlpStandardBox.Margin = new System.Windows.Forms.Padding(0);
            this.hlpStandardBox.Name = "hlpStandardBox";
            this.hlpStandardBox.Size = new System.Drawing.Size(14, 14);
            this.hlpStandardBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpStandardBox.TabIndex = 15;
            this.hlpStandardBox.TabStop = false;
            this.hlpStandardBox.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpStandardBox.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpStandardBox.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // rbWithFaces
            // 
            this.rbWithFaces.AutoSize = true;
            this.rbWithFaces.Location = new System.Drawing.Point(30, 54);
            this.rbWithFaces.Name = "rbWithFaces";
            this.rbWithFaces.Size = new System.Drawing.Size(307, 17);
            this.rbWithFaces.TabIndex = 1;
            this.rbWithFaces.Text = "Plugin s názvem a logem stránky včetně seznamu fanoušků";
            this.rbWithFaces.UseVisualStyleBackColor = true;
            this.rbWithFaces.CheckedChanged += new System.EventHandler(this.rbCustomSkin_CheckedChanged);
            // 
            // rbStandardSkin
            // 
            this.rbStandardSkin.AutoSize = true;
            this.rbStandardSkin.Checked = true;
            this.rbStandardSkin.Location = new System.Drawing.Point(30, 31);
            this.rbStandardSkin.Name = "rbStandardSkin";
            this.rbStandardSkin.Size = new System.Drawing.Size(196, 17);
            this.rbStandardSkin.TabIndex = 0;
            this.rbStandardSkin.TabStop = true;
            this.rbStandardSkin.Text = "Plugin jen z logem a názvem stránky";
            this.rbStandardSkin.UseVisualStyleBackColor = true;
            this.rbStandardSkin.CheckedChanged += new System.EventHandler(this.rbCustomSkin_CheckedChanged);
            // 
            // rbCustomSkin
            // 
            this.rbCustomSkin.AutoSize = true;
            this.rbCustomSkin.Location = new System.Drawing.Point(30, 77);
            this.rbCustomSkin.Name = "rbCustomSkin";
            this.rbCustomSkin.Size = new System.Drawing.Size(226, 17);
            this.rbCustomSkin.TabIndex = 1;
            this.rbCustomSkin.Text = "Vlastní kód pro odkaz na Faceobook profil";
            this.rbCustomSkin.UseVisualStyleBackColor = true;
            this.rbCustomSkin.CheckedChanged += new System.EventHandler(this.rbCustomSkin_CheckedChanged);
            // 
            // txCustomSkinCode
            // 
            this.txCustomSkinCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txCustomSkinCode.Enabled = false;
            this.txCustomSkinCode.Location = new System.Drawing.Point(12, 100);
            this.txCustomSkinCode.Multiline = true;
            this.txCustomSkinCode.Name = "txCustomSkinCode";
            this.txCustomSkinCode.Size = new System.Drawing.Size(320, 192);
            this.txCustomSkinCode.TabIndex = 2;
            this.txCustomSkinCode.TextChanged += new System.EventHandler(this.txCustomSkinCode_TextChanged);
            this.txCustomSkinCode.Leave += new System.EventHandler(this.txCustomSkinCode_Leave);
            // 
            // lPosition
            // 
            this.lPosition.AutoSize = true;
            this.lPosition.Location = new System.Drawing.Point(17, 84);
            this.lPosition.Name = "lPosition";
            this.lPosition.Size = new System.Drawing.Size(142, 13);
            this.lPosition.TabIndex = 6;
            this.lPosition.Text = "Umístění odkazu na stránce";
            this.lPosition.Click += new System.EventHandler(this.lPosition_Click);
            // 
            // tbILikeBox
            // 
            this.tbILikeBox.Controls.Add(this.pnLikeThis);
            this.tbILikeBox.Controls.Add(this.infoPanelLike);
            this.tbILikeBox.Location = new System.Drawing.Point(4, 22);
            this.tbILikeBox.Name = "tbILikeBox";
            this.tbILikeBox.Padding = new System.Windows.Forms.Padding(3);
            this.tbILikeBox.Size = new System.Drawing.Size(879, 500);
            this.tbILikeBox.TabIndex = 1;
            this.tbILikeBox.Text = "Sdílení na sociálních sítích";
            this.tbILikeBox.UseVisualStyleBackColor = true;
            // 
            // pnLikeThis
            // 
            this.pnLikeThis.AutoScroll = true;
            this.pnLikeThis.AutoScrollMinSize = new System.Drawing.Size(503, 343);
            this.pnLikeThis.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnLikeThis.Controls.Add(this.pnLikeSett);
            this.pnLikeThis.Controls.Add(this.hlpShowLikeOnDetail);
            this.pnLikeThis.Controls.Add(this.chbShowILike);
            this.pnLikeThis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnLikeThis.Location = new System.Drawing.Point(3, 3);
            this.pnLikeThis.Name = "pnLikeThis";
            this.pnLikeThis.Size = new System.Drawing.Size(646, 494);
            this.pnLikeThis.TabIndex = 9;
            // 
            // pnLikeSett
            // 
            this.pnLikeSett.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnLikeSett.Controls.Add(this.rbStandardLike);
            this.pnLikeSett.Controls.Add(this.hlpShowStandardButtons);
            this.pnLikeSett.Controls.Add(this.hlpCustomLike);
            this.pnLikeSett.Controls.Add(this.pStandardLike);
            this.pnLikeSett.Controls.Add(this.rbCustomLike);
            this.pnLikeSett.Controls.Add(this.txCustomLikeCode);
            this.pnLikeSett.Enabled = false;
            this.pnLikeSett.Location = new System.Drawing.Point(15, 42);
            this.pnLikeSett.Name = "pnLikeSett";
            this.pnLikeSett.Size = new System.Drawing.Size(597, 436);
            this.pnLikeSett.TabIndex = 17;
            // 
            // rbStandardLike
            // 
            this.rbStandardLike.AutoSize = true;
            this.rbStandardLike.Checked = true;
            this.rbStandardLike.Location = new System.Drawing.Point(35, 28);
            this.rbStandardLike.Name = "rbStandardLike";
            this.rbStandardLike.Size = new System.Drawing.Size(175, 17);
            this.rbStandardLike.TabIndex = 2;
            this.rbStandardLike.TabStop = true;
            this.rbStandardLike.Text = "Zobrazovat standardní  tlačítka";
            this.rbStandardLike.UseVisualStyleBackColor = true;
            this.rbStandardLike.CheckedChanged += new System.EventHandler(this.rbCustomLike_CheckedChanged);
            // 
            // hlpShowStandardButtons
            // 
            this.hlpShowStandardButtons.Image = ((System.Drawing.Image)(resources.GetObject("hlpShowStandardButtons.Image")));
            this.hlpShowStandardButtons.Location = new System.Drawing.Point(18, 29);
            this.hlpShowStandardButtons.Margin = new System.Windows.Forms.Padding(0);
            this.hlpShowStandardButtons.Name = "hlpShowStandardButtons";
            this.hlpShowStandardButtons.Size = new System.Drawing.Size(14, 14);
            this.hlpShowStandardButtons.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpShowStandardButtons.TabIndex = 15;
            this.hlpShowStandardButtons.TabStop = false;
            this.hlpShowStandardButtons.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpShowStandardButtons.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpShowStandardButtons.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // hlpCustomLike
            // 
            this.hlpCustomLike.Image = ((System.Drawing.Image)(resources.GetObject("hlpCustomLike.Image")));
            this.hlpCustomLike.Location = new System.Drawing.Point(18, 164);
            this.hlpCustomLike.Margin = new System.Windows.Forms.Padding(0);
            this.hlpCustomLike.Name = "hlpCustomLike";
            this.hlpCustomLike.Size = new System.Drawing.Size(14, 14);
            this.hlpCustomLike.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpCustomLike.TabIndex = 16;
            this.hlpCustomLike.TabStop = false;
            this.hlpCustomLike.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpCustomLike.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpCustomLike.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // pStandardLike
            // 
            this.pStandardLike.Controls.Add(this.chbLikeFacebook);
            this.pStandardLike.Controls.Add(this.chbLikeTweet);
            this.pStandardLike.Controls.Add(this.chbLikeGoogle);
            this.pStandardLike.Location = new System.Drawing.Point(50, 45);
            this.pStandardLike.Name = "pStandardLike";
            this.pStandardLike.Size = new System.Drawing.Size(264, 82);
            this.pStandardLike.TabIndex = 6;
            // 
            // chbLikeFacebook
            // 
            this.chbLikeFacebook.AutoSize = true;
            this.chbLikeFacebook.Checked = true;
            this.chbLikeFacebook.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbLikeFacebook.Location = new System.Drawing.Point(3, 12);
            this.chbLikeFacebook.Name = "chbLikeFacebook";
            this.chbLikeFacebook.Size = new System.Drawing.Size(175, 17);
            this.chbLikeFacebook.TabIndex = 3;
            this.chbLikeFacebook.Text = "tlačítko Líbí se mi (Faceobook)";
            this.chbLikeFacebook.UseVisualStyleBackColor = true;
            this.chbLikeFacebook.CheckedChanged += new System.EventHandler(this.chbLikeFacebook_CheckedChanged);
            // 
            // chbLikeTweet
            // 
            this.chbLikeTweet.AutoSize = true;
            this.chbLikeTweet.Checked = true;
            this.chbLikeTweet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbLikeTweet.Location = new System.Drawing.Point(3, 58);
            this.chbLikeTweet.Name = "chbLikeTweet";
            this.chbLikeTweet.Size = new System.Drawing.Size(132, 17);
            this.chbLikeTweet.TabIndex = 5;
            this.chbLikeTweet.Text = "tlačítko tweet (Twitter)";
            this.chbLikeTweet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbLikeTweet.UseVisualStyleBackColor = true;
            this.chbLikeTweet.CheckedChanged += new System.EventHandler(this.chbLikeFacebook_CheckedChanged);
            // 
            // chbLikeGoogle
            // 
            this.chbLikeGoogle.AutoSize = true;
            this.chbLikeGoogle.Checked = true;
            this.chbLikeGoogle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbLikeGoogle.Location = new System.Drawing.Point(3, 35);
            this.chbLikeGoogle.Name = "chbLikeGoogle";
            this.chbLikeGoogle.Size = new System.Drawing.Size(126, 17);
            this.chbLikeGoogle.TabIndex = 4;
            this.chbLikeGoogle.Text = "tlačítko +1 (Google+)";
            this.chbLikeGoogle.UseVisualStyleBackColor = true;
            this.chbLikeGoogle.CheckedChanged += new System.EventHandler(this.chbLikeFacebook_CheckedChanged);
            // 
            // rbCustomLike
            // 
            this.rbCustomLike.AutoSize = true;
            this.rbCustomLike.Location = new System.Drawing.Point(35, 162);
            this.rbCustomLike.Name = "rbCustomLike";
            this.rbCustomLike.Size = new System.Drawing.Size(266, 17);
            this.rbCustomLike.TabIndex = 7;
            this.rbCustomLike.Text = "Použít kód systému AddThis.com nebo vlastní kód";
            this.rbCustomLike.UseVisualStyleBackColor = true;
            this.rbCustomLike.CheckedChanged += new System.EventHandler(this.rbCustomLike_CheckedChanged);
            // 
            // txCustomLikeCode
            // 
            this.txCustomLikeCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txCustomLikeCode.Location = new System.Drawing.Point(18, 182);
            this.txCustomLikeCode.Multiline = true;
            this.txCustomLikeCode.Name = "txCustomLikeCode";
            this.txCustomLikeCode.Size = new System.Drawing.Size(540, 239);
            this.txCustomLikeCode.TabIndex = 8;
            this.txCustomLikeCode.TextChanged += new System.EventHandler(this.txCustomLikeCode_TextChanged);
            // 
            // hlpShowLikeOnDetail
            // 
            this.hlpShowLikeOnDetail.Image = ((System.Drawing.Image)(resources.GetObject("hlpShowLikeOnDetail.Image")));
            this.hlpShowLikeOnDetail.Location = new System.Drawing.Point(17, 25);
            this.hlpShowLikeOnDetail.Margin = new System.Windows.Forms.Padding(0);
            this.hlpShowLikeOnDetail.Name = "hlpShowLikeOnDetail";
            this.hlpShowLikeOnDetail.Size = new System.Drawing.Size(14, 14);
            this.hlpShowLikeOnDetail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpShowLikeOnDetail.TabIndex = 14;
            this.hlpShowLikeOnDetail.TabStop = false;
            this.hlpShowLikeOnDetail.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpShowLikeOnDetail.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            this.hlpShowLikeOnDetail.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            // 
            // chbShowILike
            // 
            this.chbShowILike.AutoSize = true;
            this.chbShowILike.Location = new System.Drawing.Point(33, 25);
            this.chbShowILike.Name = "chbShowILike";
            this.chbShowILike.Size = new System.Drawing.Size(352, 17);
            this.chbShowILike.TabIndex = 1;
            this.chbShowILike.Text = "Zobrazovat tlačíka pro sdílení v sociálních sítích na detailu výrobku";
            this.chbShowILike.UseVisualStyleBackColor = true;
            this.chbShowILike.CheckedChanged += new System.EventHandler(this.chbShowILike_CheckedChanged);
            // 
            // txDescription
            // 
            this.txDescription.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.txDescription.Location = new System.Drawing.Point(5, 5);
            this.txDescription.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.txDescription.Name = "txDescription";
            this.txDescription.ReadOnly = true;
            this.txDescription.Size = new System.Drawing.Size(890, 42);
            this.txDescription.TabIndex = 29;
            this.txDescription.TabStop = false;
            this.txDescription.Text = "";
            // 
            // toolTip1
            // 
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // cbPosition
            // 
            this.cbPosition.BackColor = System.Drawing.SystemColors.Control;
            this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosition.FormattingEnabled = true;
            this.cbPosition.Items.AddRange(new object[] {
            "v patičce stránky",
            "v levém sloupci",
            "v pravém sloupci"});
            this.cbPosition.Location = new System.Drawing.Point(18, 102);
            this.cbPosition.Name = "cbPosition";
            this.cbPosition.Size = new System.Drawing.Size(253, 21);
            this.cbPosition.TabIndex = 5;
            this.cbPosition.SelectedIndexChanged += new System.EventHandler(this.cbPosition_SelectedIndexChanged);
            this.cbPosition.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPosition_Format);
            // 
            // eProfileUrl
            // 
            this.eProfileUrl.AcceptsReturn = true;
            this.eProfileUrl.AcceptsTab = true;
            this.eProfileUrl.EmptyText = "";
            this.eProfileUrl.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eProfileUrl.LabelPosition = LabelPosition.Above;
            this.eProfileUrl.LabelSpacing = 4;
            this.eProfileUrl.LabelText = "Url adresa profilu";
            this.eProfileUrl.Location = new System.Drawing.Point(23, 42);
            this.eProfileUrl.Name = "eProfileUrl";
            this.eProfileUrl.Size = new System.Drawing.Size(305, 20);
            this.eProfileUrl.TabIndex = 3;
            this.eProfileUrl.TextChanged += new System.EventHandler(this.eProfileUrl_TextChanged);
            this.eProfileUrl.Leave += new System.EventHandler(this.eProfileUrl_Leave);
            // 
            // infoPanelProfile
            // 
            this.infoPanelProfile.AutoHide = false;
            this.infoPanelProfile.BackgroundImageEnabled = true;
            this.infoPanelProfile.DefaultParagraphBottomMargin = 10F;
            this.infoPanelProfile.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanelProfile.HelpTopic = null;
            this.infoPanelProfile.LanguageManager = null;
            this.infoPanelProfile.Location = new System.Drawing.Point(652, 3);
            this.infoPanelProfile.Name = "infoPanelProfile";
            this.infoPanelProfile.Owner = null;
            this.infoPanelProfile.ResourceManager = null;
            this.infoPanelProfile.ShowButtonContainer = this.pnProfile;
            this.infoPanelProfile.Size = new System.Drawing.Size(227, 507);
            this.infoPanelProfile.TabIndex = 14;
            this.infoPanelProfile.VisibleChanged += new System.EventHandler(this.infoPanelProfile_VisibleChanged);
            // 
            // infoPanelLike
            // 
            this.infoPanelLike.AutoHide = false;
            this.infoPanelLike.BackgroundImageEnabled = true;
            this.infoPanelLike.DefaultParagraphBottomMargin = 10F;
            this.infoPanelLike.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanelLike.HelpTopic = null;
            this.infoPanelLike.LanguageManager = null;
            this.infoPanelLike.Location = new System.Drawing.Point(649, 3);
            this.infoPanelLike.Name = "infoPanelLike";
            this.infoPanelLike.Owner = null;
            this.infoPanelLike.ResourceManager = null;
            this.infoPanelLike.ShowButtonContainer = this.pnLikeThis;
            this.infoPanelLike.Size = new System.Drawing.Size(227, 494);
            this.infoPanelLike.TabIndex = 13;
            this.infoPanelLike.VisibleChanged += new System.EventHandler(this.infoPanelProfile_VisibleChanged);
            // 
            // SocialNetworks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txDescription);
            this.Name = "SocialNetworks";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(900, 601);
            this.SizeChanged += new System.EventHandler(this.SocialNetworks_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.tbControl.ResumeLayout(false);
            this.tpFacebookProfile.ResumeLayout(false);
            this.pnProfile.ResumeLayout(false);
            this.pnProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowFaceobbokProfile)).EndInit();
            this.pnFaceobookProfile.ResumeLayout(false);
            this.pnFaceobookProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpProfilePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpFacebookLink)).EndInit();
            this.gbShowProfileSkin.ResumeLayout(false);
            this.gbShowProfileSkin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomSkin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpWithFaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpStandardBox)).EndInit();
            this.tbILikeBox.ResumeLayout(false);
            this.pnLikeThis.ResumeLayout(false);
            this.pnLikeThis.PerformLayout();
            this.pnLikeSett.ResumeLayout(false);
            this.pnLikeSett.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowStandardButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomLike)).EndInit();
            this.pStandardLike.ResumeLayout(false);
            this.pStandardLike.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowLikeOnDetail)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            
        }


        /// <summary>
        /// Shared by all three skin radio buttons. Checking one unchecks another, and both raise
        /// this event, so a single switch runs ChangeData and the preview refresh twice.
        /// </summary>
        private void rbCustomSkin_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling follows the radio state even during loading; only the dirty flag and
            // preview wait until loading ends.
            txCustomSkinCode.Enabled = rbCustomSkin.Checked;
            if (!eventsDisabled)
            {
                ChangeData();
                ShowThumb();
            }
            }

        /// <summary>
        /// Shared by both like-mode radio buttons. It derives both enabled states from the radios
        /// themselves, so the result is the same whichever radio raised the event.
        /// </summary>
        private void rbCustomLike_CheckedChanged(object sender, EventArgs e)
        {
            txCustomLikeCode.Enabled = rbCustomLike.Checked;
            // Standard button choices are editable only in standard mode, custom code only in
            // custom mode.
            pStandardLike.Enabled = rbStandardLike.Checked;
            if (!eventsDisabled) ChangeData();
        }

        #region ISettingsInterface Members

        /// <summary>
        /// Comes through getText, so it is empty until a language is selected.
        /// </summary>
        public string Description
        {
            get { return getText("Title"); }
        }       

        /// <summary>
        /// Reports only this page's flag; ChangeData sets the shared InstanceInfo flag alongside
        /// it.
        /// </summary>
        public bool DataChanged
        {
            get { return dataChanged; }
        }

        public System.Drawing.Image Image
        {
            get { return Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties.Resources.thumb_up; }
        }

        public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule
        {
            get { return layoutModule; }
            set { layoutModule = value; }
        }

        /// <summary>
        /// The group is prepared for update first, then each tag that was found at load time, and
        /// the group is saved once after both tags hold their values.
        /// </summary>
        public bool SaveSettings()
        {
            // Control properties listed in _SaveProperties are stored per user independently of
            // the layout save below.
            SaveUserSettings();
            if (tagGroups != null)
            {
                tagGroups.PrepareForUpdate();
                if (tagProfile != null)
                {
                    tagProfile.PrepareForUpdate();
                    tagProfile.SetTagValue("enabled", chbShowProfile.Checked);
                    tagProfile.SetTagValue("link", eProfileUrl.Text);
                    tagProfile.SetTagValue("CustomSkin", txCustomSkinCode.Text);
                    // Stores the raw item chosen in the combo, which after loading is one of the
                    // tag's possible values, not the localized display text.
                    tagProfile.SetTagValue("position", cbPosition.SelectedItem);
                    // The three skin radio buttons share one group box, so exactly one of these
                    // writes applies.
                    if (rbWithFaces.Checked) tagProfile.SetTagValue("skin", "withfaces");
                    if (rbCustomSkin.Checked) tagProfile.SetTagValue("skin", "custom");
                    if (rbStandardSkin.Checked) tagProfile.SetTagValue("skin", "onlylogo");
                }
                if (tagLiking != null)
                {
                    tagLiking.PrepareForUpdate();
                    tagLiking.SetTagValue("DetailEnabled", chbShowILike.Checked);
                    tagLiking.SetTagValue("ShowFacebookButton", chbLikeFacebook.Checked);
                    tagLiking.SetTagValue("ShowGoogleButton", chbLikeGoogle.Checked);
                    tagLiking.SetTagValue("ShowTweetButton", chbLikeTweet.Checked);
                    // The two like-mode radio buttons are exclusive, so only one ShowType value is
                    // written; LoadSettings maps "addthis.com" back to custom and anything else to
                    // standard.
                    if (rbCustomLike.Checked) tagLiking.SetTagValue("ShowType", "addthis.com");
                    if (rbStandardLike.Checked) tagLiking.SetTagValue("ShowType", "Standard");
                    // The custom code is saved even in standard mode, so switching back to custom
                    // later restores it.
                    tagLiking.SetTagValue("AddThisCode", txCustomLikeCode.Text);
                }
                tagGroups.Save();
                // The dirty flags are cleared only when a tag group was loaded; with no group
                // nothing is written and the flags stay set, yet true is still returned.
                dataChanged = false;
                InstanceInfo.Instance.ChangeData = false;
            }
            return true;
        }

        private string getText(string key)
        {
            // Returns an empty string until a language is selected, so texts built from it stay
            // blank instead of failing.
            if (InstanceInfo.Infrastructure.LanguageManager != null && InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage != null)
            {
                // Keys are prefixed within the "SocialNetworks" section. For example,
                // getText("Title") looks up "SocialNetworks.Title".
                return InstanceInfo.Infrastructure.LanguageManager.GetString("SocialNetworks", "SocialNetworks." + key);
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Marks required fields in light salmon: the profile URL when the profile is shown, and
        /// each custom code box when its custom mode is selected and the box is empty. All three
        /// are reset first so earlier marks clear.
        /// </summary>
        private void ValidateFields()
        {
            Color nok = Color.LightSalmon;

            eProfileUrl.BackColor = SystemColors.Control;
            txCustomSkinCode.BackColor = SystemColors.Control;
            txCustomLikeCode.BackColor = SystemColors.Control;
            if (chbShowProfile.Checked)
            {
                if (String.IsNullOrEmpty(eProfileUrl.Text))
                    eProfileUrl.BackColor = nok;
                // The custom skin code is checked only while the profile is shown, so an empty
                // custom box on a hidden profile is not marked.
                if (rbCustomSkin.Checked)
                {
                    if (String.IsNullOrEmpty(txCustomSkinCode.Text))
                        txCustomSkinCode.BackColor = nok;
                }
            }
            if (chbShowILike.Checked)
            {
                if (rbCustomLike.Checked)
                {
                    if (String.IsNullOrEmpty(txCustomLikeCode.Text))
                        txCustomLikeCode.BackColor = nok;
                }
            }
        }

        /// <summary>
        /// Builds the info panel's markup text from a common header, a per-panel introduction and,
        /// for a help icon, a titled section between gray rules. For example, clicking
        /// hlpCustomLike on tab 1 gives the header, then the text for "infoPanelLike", then
        /// "&lt;b&gt;" + the text for "hlpCustomLike.Title" + "&lt;/b&gt; – " + the text for
        /// "hlpCustomLike", wrapped in rules.
        /// </summary>
        private void updateInfoText(Control ctrl)
        {
            String header = getText("infoPanelText");
            InfoPanel info;
            // Picks the info panel of the visible tab; any other index uses the profile panel.
            switch (tbControl.SelectedIndex)
            {
                case 0:
                    {
                        info = infoPanelProfile;
                        break;
                    }
                case 1:
                    {
                        info = infoPanelLike;
                        break;
                    }
                default:
                    {
                        info = infoPanelProfile;
                        break;
                    }
            }
            // The base text is keyed by the panel's own name, so each tab gets its own
            // introduction.
            String defaultText = getText(info.Name);
            String text = String.Empty;
            // Only help icons add a detail section; passing the control itself, as LoadSettings
            // does, shows just the header and base text.
            if ((ctrl != null) && (ctrl is PictureBox))
            {
                String capt = String.Empty;
                // Inside a short gradient panel, taken as a caption strip under 20 pixels high,
                // the panel's text is the title; otherwise a localized "<name>.Title" text is
                // looked up.
                if ((ctrl.Parent is AVGradientPanel) && (ctrl.Parent.Height < 20)) capt = ctrl.Parent.Text; else capt = getText(ctrl.Name + ".Title");
                String name = ctrl.Name;
                // Without a title the section holds only the icon's text; if both are empty, no
                // section is added.
                if (!String.IsNullOrEmpty(capt))
                    text = "<b>" + capt + "</b> – ";
                text += getText(name);
                if (!String.IsNullOrEmpty(text))
                    text = "<hr color=\"gray\"><p>" + text + "<hr color=\"gray\"></p>";
            }
            // The assignment replaces the earlier text, so a previous help section disappears.
            info.Text = header + defaultText + text;
        }

        /// <summary>
        /// Runs inside LoadSettings's guarded block, so the info panels' VisibleChanged handler
        /// does not save the settings back while they are being restored.
        /// </summary>
        private void LoadUserSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, String.Empty, _SaveProperties);
        }

        /// <summary>
        /// Called from SaveSettings and whenever an info panel's visibility changes outside
        /// loading.
        /// </summary>
        private void SaveUserSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, String.Empty);
        }

        /// <summary>
        /// Localizes the controls and shows the introduction first, then fills the controls from
        /// the tags with events suppressed. Once the controls hold the stored values, it validates,
        /// refreshes the preview and rebuilds the info text. Returns true only when the tag group
        /// exists.
        /// </summary>
        public bool LoadSettings()
        {
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("SocialNetworks", this);
            updateInfoText(this);
            Object value;
            bool result = false;
            // Suppresses ChangeData while stored values are pushed into the controls; otherwise
            // every assignment below would mark the page dirty and rewrite the preview file before
            // loading finishes.
            eventsDisabled = true;
            try
            {
                LoadUserSettings();
                TagProperties lPropGroups = null;
                tagGroups = layoutModule.GetTagGroups("SocialNetworks");
                if (tagGroups != null)
                {
                    tagProfile = tagGroups.Tags.FindTag("FacebookProfile");
                    if (tagProfile != null)
                    {
                        // Each value is applied only when it has the expected type, so a missing
                        // or mistyped entry keeps the designer default; for example, the three
                        // share check boxes stay checked.
                        value = tagProfile.GetTagValue("enabled");
                        if ((value != null) && (value is bool)) chbShowProfile.Checked = (bool)value;
                        value = tagProfile.GetTagValue("link");
                        if ((value != null) && (value is string)) eProfileUrl.Text = (string)value;
                        value = tagProfile.GetTagValue("CustomSkin");
                        if ((value != null) && (value is string)) txCustomSkinCode.Text = (string)value;
                        // The position list is rebuilt from the layout tag's possible values,
                        // replacing the items set in the designer, so the stored strings
                        // themselves become the combo items and are what gets saved.
                        cbPosition.Items.Clear();
                        lPropGroups = tagProfile.GetTagProperty("position");
                        if (lPropGroups != null)
                        {
                            foreach (var item in lPropGroups.PossibleValues)
                            {
                                cbPosition.Items.Add(item);
                            }
                        }
                        // SelectedItem finds the item by equality, so a stored position is
                        // selected only when it equals one of the possible values.
                        if (lPropGroups != null) cbPosition.SelectedItem = lPropGroups.GetTagPropertyValue();
                        // Falls back to the raw value "down" when the stored position is missing
                        // or not among the possible values; this only selects something if "down"
                        // is one of the items just added.
                        if (cbPosition.SelectedItem == null) cbPosition.SelectedItem = "down";
                        value = tagProfile.GetTagValue("skin");
                        // A missing or non-string skin leaves the designer default, the standard
                        // skin, checked.
                        if ((value != null) && (value is string))
                        {
                            // Compared in lower case, so stored skin values are matched regardless
                            // of case; unknown values fall back to the standard skin.
                            String skin = ((String)value).ToLower();
                            switch (skin)
                            {
                                case "withfaces":
                                    {
                                        rbWithFaces.Checked = true;
                                        break;
                                    }
                                case "custom":
                                    {
                                        rbCustomSkin.Checked = true;
                                        break;
                                    }
                                default:
                                    {
                                        rbStandardSkin.Checked = true;
                                        break;
                                    }
                            }
                        }

                    }
                    else pnProfile.Enabled = false;
                    //--------------------------------------------------------------
                    tagLiking = tagGroups.Tags.FindTag("LikeButton");
                    if (tagLiking != null)
                    {
                        value = tagLiking.GetTagValue("DetailEnabled");
                        if ((value != null) && (value is bool)) chbShowILike.Checked = (bool)value;
                        value = tagLiking.GetTagValue("ShowFacebookButton");
                        if ((value != null) && (value is bool)) chbLikeFacebook.Checked = (bool)value;
                        value = tagLiking.GetTagValue("ShowGoogleButton");
                        if ((value != null) && (value is bool)) chbLikeGoogle.Checked = (bool)value;
                        value = tagLiking.GetTagValue("ShowTweetButton");
                        if ((value != null) && (value is bool)) chbLikeTweet.Checked = (bool)value;
                        value = tagLiking.GetTagValue("ShowType");
                        // A missing ShowType leaves the designer default, standard mode, selected.
                        if (value != null)
                        {
                            // Matched in lower case, so "AddThis.com" as stored and "addthis.com"
                            // as saved both select custom code.
                            String show = ((String)value).ToLower();
                            switch (show)
                            {
                                case "addthis.com":
                                    {
                                        rbCustomLike.Checked = true;
                                        break;
                                    }
                                default:
                                    {
                                        rbStandardLike.Checked = true;
                                        break;
                                    }
                            }
                        }
                        value = tagLiking.GetTagValue("AddThisCode");
                        // Assigned without a type check; a null value leaves the box empty.
                        txCustomLikeCode.Text = (String)value;
                    }
                    else pnLikeThis.Enabled = false;
                    // Set as soon as the group exists, even when both tags were missing and both
                    // panels are disabled.
                    result = true;
                }
                else
                {
                    // Without the group the whole page is disabled, and a later SaveSettings
                    // stores only the per-user settings.
                    this.Enabled = false;
                }
            }
            finally
            {
                // Cleared in finally, so an exception while loading does not leave every edit
                // handler silenced.
                eventsDisabled = false;
            }
            // Run here because the handlers skipped ChangeData while loading, so neither
            // validation nor the preview reflected the loaded values.
            ValidateFields();
            ShowThumb();
            updateInfoText(this);
            return result;
        }

        #endregion

        private void chbShowILike_CheckedChanged(object sender, EventArgs e)
        {
            // Enabled state follows the check box during loading too, so the stored setting
            // decides which sub-panel is editable.
            pnLikeSett.Enabled = chbShowILike.Checked;
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        /// <summary>
        /// Unchecking also hides the preview, through ChangeData calling ShowThumb, which needs
        /// this box checked.
        /// </summary>
        private void chbShowProfile_CheckedChanged(object sender, EventArgs e)
        {
            pnFaceobookProfile.Enabled = chbShowProfile.Checked;
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        private void eProfileUrl_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        /// <summary>
        /// The position is not part of the preview, yet ChangeData still regenerates it.
        /// </summary>
        private void cbPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) ChangeData();
        }

        /// <summary>
        /// Shared by the three share-button check boxes; their values are read only when saving.
        /// </summary>
        private void chbLikeFacebook_CheckedChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) ChangeData();
        }

        private void txCustomLikeCode_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) ChangeData();
        }

        /// <summary>
        /// Called from every edit handler; it also revalidates and refreshes the preview, so each
        /// keystroke in the URL or custom code rewrites the preview file.
        /// </summary>
        public void ChangeData()
        {
            // Both the page flag and the shared application flag are set here; only SaveSettings
            // clears them.
            dataChanged = true;
            InstanceInfo.Instance.ChangeData = true;
            ValidateFields();
            ShowThumb();
        }
        private void txCustomSkinCode_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        /// <summary>
        /// Builds the preview from the current control values, not the saved tags, so it shows
        /// unsaved edits. For example, with the profile shown, a URL entered and the logo-only
        /// skin, the encoded URL goes into the 100-pixel-high template, which is wrapped in a
        /// minimal page, written to facebookprof.htm and navigated to.
        /// </summary>
        private void ShowThumb()
        {
            bool lShow = chbShowProfile.Checked;
            // Navigation must be allowed for Navigate below to load the regenerated preview page.
            wbThumbnail.AllowNavigation = true;
            // Reset on every call, so scrollbars turned on for custom code do not stay on after
            // switching back to a template skin.
            wbThumbnail.ScrollBarsEnabled = false;
            try
            {
                bool lCustom = rbCustomSkin.Checked;
                String lCustomCode = txCustomSkinCode.Text;
                String profileUrl = eProfileUrl.Text;
                bool lWithFaces = rbWithFaces.Checked;
                // The two templates differ only in show_faces and height (258 versus 100 pixels)
                // at a fixed width of 292; {0} receives the encoded URL.
                String code_withFaces = "<iframe src=\"http://www.facebook.com/plugins/likebox.php?href={0}&amp;width=292&amp;height=258&amp;show_faces=true&amp;colorscheme=light&amp;stream=false&amp;border_color&amp;header=false\" scrolling=\"no\" frameborder=\"0\" style=\"border:none; overflow:hidden; width:292px; height:258px;\" allowTransparency=\"true\"></iframe>";
                String code_width = "<iframe src=\"http://www.facebook.com/plugins/likebox.php?href={0}&amp;width=292&amp;height=100&amp;show_faces=false&amp;colorscheme=light&amp;stream=false&amp;border_color&amp;header=false\" scrolling=\"no\" frameborder=\"0\" style=\"border:none; overflow:hidden; width:292px; height:100px;\" allowTransparency=\"true\"></iframe>";
                String output = String.Empty;
                // The preview shows only when the profile is enabled and a URL is entered; with
                // custom code and an empty URL the preview stays hidden.
                if (lShow && !String.IsNullOrEmpty(profileUrl))
                {
                    wbThumbnail.Visible = true;
                    if (lCustom)
                    {
                        // Custom code is used exactly as entered; the profile URL is not inserted
                        // into it.
                        output = txCustomSkinCode.Text;
                        // Custom code may be larger than the preview area, so scrolling is enabled
                        // for it only.
                        wbThumbnail.ScrollBarsEnabled = true;
                    }
                    else
                    {
                        // The profile URL is URL-encoded before being placed into the href query
                        // parameter, so characters such as & or ? in it do not split the plugin's
                        // query string.
                        if (lWithFaces) output = String.Format(code_withFaces, HttpUtility.UrlEncode(profileUrl));
                        else output = String.Format(code_width, HttpUtility.UrlEncode(profileUrl));
                    }
                    // The fragment is wrapped in a full page and written to a file under the
                    // per-user local app-data folder, then loaded by path; each call overwrites
                    // the same file.
                    output = String.Format("<html><head></head><body>{0}</body></html>", output);
                    String lFile = Path.Combine(Application.LocalUserAppDataPath, "facebookprof.htm");
                    // CreateText replaces any earlier content, and the using block closes the file
                    // before Navigate reads it.
                    using (StreamWriter sw = File.CreateText(lFile))
                    {
                        sw.Write(output);
                    }
                    wbThumbnail.Navigate(lFile);
                }
                else
                    wbThumbnail.Visible = false;
            }
            finally
            {
            }
        }

        private void eProfileUrl_Leave(object sender, EventArgs e)
        {
            // The preview is refreshed on leaving as well as on every text change.
            if (!eventsDisabled)
                ShowThumb();
        }

        /// <summary>
        /// Refreshes the preview when focus leaves the custom code box.
        /// </summary>
        private void txCustomSkinCode_Leave(object sender, EventArgs e)
        {
            if (!eventsDisabled)
                ShowThumb();
        }

        /// <summary>
        /// Shared by every help icon; the clicked icon's name selects the help section, and the
        /// selected tab picks the panel.
        /// </summary>
        private void pictureBox6_Click(object sender, EventArgs e)
        {
            updateInfoText(sender as Control);
        }

        private void pictureBox6_MouseHover(object sender, EventArgs e)
        {
            // All help icons share these handlers; hovering shows the active help image and
            // leaving restores the grey one.
            if (sender is PictureBox) (sender as PictureBox).Image = Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties.Resources.bmpHelp16;
        }

        private void pictureBox6_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox) (sender as PictureBox).Image = Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties.Resources.Help_grey_16x16;
        }

        private void lPosition_Click(object sender, EventArgs e)
        {

        }

        private void cbPosition_Format(object sender, ListControlConvertEventArgs e)
        {
            // Each combo item is shown through a localized text keyed by its raw value, e.g. item
            // "down" is shown as the text for "cbPosition.down"; the saved value stays the raw
            // item.
            e.Value = getText("cbPosition." + e.ListItem.ToString());
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void infoPanelProfile_VisibleChanged(object sender, EventArgs e)
        {
            // Both info panels share this handler; showing or hiding either one saves the user
            // settings at once, except during loading.
            if (!eventsDisabled) SaveUserSettings();
        }

        private void SocialNetworks_SizeChanged(object sender, EventArgs e)
        {
            // Layout runs first so the docked tab control and panel have current sizes before they
            // are clamped to the space left below their top edge.
            this.PerformLayout();
            // Example: if the parent is 500 pixels high and the tab control's top is 10, a taller
            // tab control is cut to 490.
            if (tbControl.Height > tbControl.Parent.Height - tbControl.Top)
            {
                this.tbControl.Height = tbControl.Parent.Height - tbControl.Top;
            }
            // Measured against this control's client area. With the designer values, panel1's top
            // of 47 below the description box and a client height of 601 cap it at 554.
            if (panel1.Height > this.ClientSize.Height - panel1.Top)
            {
                this.panel1.Height = this.ClientSize.Height - panel1.Top;
            } 
        }

        private void pnFaceobookProfile_SizeChanged(object sender, EventArgs e)
        {
        }

        private void pnProfile_SizeChanged(object sender, EventArgs e)
        {
        }

        private void tpFacebookProfile_SizeChanged(object sender, EventArgs e)
        {
        }

    }
}
