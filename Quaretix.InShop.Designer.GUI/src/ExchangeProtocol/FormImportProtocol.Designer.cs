using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol {
	public partial class FormImportProtocol {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region - Localizable Messages -

		private string _msgProtocolCannotLoad = "Protokol nelze načíst:";
		private string _showErrorDetailTooltip = "Zobrazit detail chyby";
		private string _showErrorItemListTooltip = "Zobrazit seznam chybných položek";

		private string _captionManagerVersion = "Verze Manageru";
		private string _caprionWWWAddress = "WWW";
		private string _captionFTPAddress = "FTP";
		private string _captionStartTime = "Začátek";
		private string _captionLastActionDuration = "Doba do poslední akce";

		private string _captionSummaryResult = "CELKOVÝ VÝSLEDEK";
		private string _captionInAction = "Při akci";
		private string _captionFirstError = "První chyba";
		private string _captionActionWithErrorItems = "Chybné položky při akci";
		private string _captionCountOfItemsWithError = "Položek s chybou";

		private string _captionPhase = "FÁZE:";

		private string _actionSuccess = "Úspěšně dokončeno";
		private string _actionFailed = "Neúspěšně";
		private string _actionFinishedWithErrors = "Dokončeno s chybami";

		private string _actionSkipped = "Vynecháno";

		private string _captionSection = "Sekce";

		private string _actionCountTotal = "Celkem:";
		private string _actionCountAdded = "Přidáno:";
		private string _actionCountUpdated = "Opraveno:";

		private string _captionActionsGroup = "Skupina akcí";

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FormImportProtocol ) );
			this.imageList1 = new System.Windows.Forms.ImageList( this.components );
			this.button1 = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.lblActionResult = new System.Windows.Forms.Label();
			this.lblAction = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.listView1 = new ListViewEmbeddedControls.ListViewEx();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName( 0, "_ok.png" );
			this.imageList1.Images.SetKeyName( 1, "_warning_without_frame.png" );
			this.imageList1.Images.SetKeyName( 2, "_error.png" );
			this.imageList1.Images.SetKeyName( 3, "_pending.png" );
			// 
			// button1
			// 
			this.button1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point( 531, 10 );
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size( 122, 23 );
			this.button1.TabIndex = 2;
			this.button1.Text = "Zavřít";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler( this.button1_Click );
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
									| System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.splitContainer1.Location = new System.Drawing.Point( 12, 39 );
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add( this.listView1 );
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add( this.lblActionResult );
			this.splitContainer1.Panel2.Controls.Add( this.lblAction );
			this.splitContainer1.Panel2.Controls.Add( this.treeView1 );
			this.splitContainer1.Size = new System.Drawing.Size( 653, 637 );
			this.splitContainer1.SplitterDistance = 258;
			this.splitContainer1.TabIndex = 3;
			// 
			// lblActionResult
			// 
			this.lblActionResult.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.lblActionResult.AutoSize = true;
			this.lblActionResult.Location = new System.Drawing.Point( 484, 355 );
			this.lblActionResult.Name = "lblActionResult";
			this.lblActionResult.Size = new System.Drawing.Size( 77, 13 );
			this.lblActionResult.TabIndex = 3;
			this.lblActionResult.Text = "Výsledek akce";
			// 
			// lblAction
			// 
			this.lblAction.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.lblAction.AutoSize = true;
			this.lblAction.Location = new System.Drawing.Point( 3, 355 );
			this.lblAction.Name = "lblAction";
			this.lblAction.Size = new System.Drawing.Size( 32, 13 );
			this.lblAction.TabIndex = 2;
			this.lblAction.Text = "Akce";
			// 
			// treeView1
			// 
			this.treeView1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
									| System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point( 3, 3 );
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size( 650, 348 );
			this.treeView1.TabIndex = 1;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeView1_AfterSelect );
			this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler( this.treeView1_NodeMouseDoubleClick );
			// 
			// listView1
			// 
			this.listView1.AllowDrop = true;
			this.listView1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
									| System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.listView1.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4} );
			this.listView1.Location = new System.Drawing.Point( 3, 3 );
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size( 650, 252 );
			this.listView1.TabIndex = 2;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DragDrop += new System.Windows.Forms.DragEventHandler( this.listView1_DragDrop );
			this.listView1.DragEnter += new System.Windows.Forms.DragEventHandler( this.listView1_DragEnter );
			this.listView1.DragOver += new System.Windows.Forms.DragEventHandler( this.listView1_DragOver );
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Titulek";
			this.columnHeader1.Width = 209;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Text";
			this.columnHeader2.Width = 277;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "";
			this.columnHeader4.Width = 33;
			// 
			// FormImportProtocol
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 679, 678 );
			this.Controls.Add( this.splitContainer1 );
			this.Controls.Add( this.button1 );
			this.Name = "FormImportProtocol";
			this.Text = "Protokol importu do Manageru";
			this.Shown += new System.EventHandler( this.FormImportProtocol_Shown );
			this.splitContainer1.Panel1.ResumeLayout( false );
			this.splitContainer1.Panel2.ResumeLayout( false );
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout( false );
			this.ResumeLayout( false );

		}

		#endregion

		private ImageList imageList1;
		private Button button1;
		private ToolTip toolTip1;
		private SplitContainer splitContainer1;
		private ListViewEmbeddedControls.ListViewEx listView1;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader4;
		private Label lblActionResult;
		private Label lblAction;
		private TreeView treeView1;
	}
}
