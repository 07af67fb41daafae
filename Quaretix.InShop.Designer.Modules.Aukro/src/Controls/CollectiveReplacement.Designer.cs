using System.Windows.Forms;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls {
    public class CollectiveReplacement : System.Windows.Forms.Form {
        /// <summary>
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel pContent;

        /// <summary>
        /// Vyčistí všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód generovaný Návrhářem Windows Form

        /// <summary>
        /// Metoda vyžadovaná pro podporu Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(424, 108);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(334, 108);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 21);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // pContent
            // 
            this.pContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pContent.Location = new System.Drawing.Point(5, 5);
            this.pContent.Name = "pContent";
            this.pContent.Size = new System.Drawing.Size(497, 100);
            this.pContent.TabIndex = 7;
            // 
            // CollectiveReplacement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 140);
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "CollectiveReplacement";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 35);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CollectiveReplacement";
            this.ResumeLayout(false);

        }

        #endregion

        public CollectiveReplacement() {
            InitializeComponent();
        }

        private Quaretix.InShop.Modules.Aukro.Auction actualItem = null;  
        #region "Popis dialogu"

        ///<summary>
        ///Naplní dialog pro hromadnou změnu atributu
        ///podle druhu zadaného atributu
        ///</summary>
        public void UpdateGuiData(Quaretix.InShop.Modules.Aukro.AttributeColumn column , Quaretix.InShop.Modules.Aukro.Auction auction) {
            this.actualItem = auction;
            if(this.actualItem != null) {
                pContent.Controls.Clear();
                this.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4211/*Hromadná změna atributu - {0}*/), column.Title);
                IpAttribute ipA = null;
                switch (column.IDType){
                    case AttributeType.typeSTRING_1000:
                        ipA = new pAttributeString();
                        break;
                    case AttributeType.typeINT:
                        ipA = new pAttributeInt();
                        break;
                    case AttributeType.typeSELECT_SINGLE_DYNAMIC:
                    case AttributeType.typeSELECT_SINGLE_FIXED:
                        ipA = new pAttributeCombobox();
                        break;
                    case AttributeType.typeDATETIME:
                        ipA = new pAttributeDateTime();
                        break;
                    case AttributeType.typeDATE:
                        ipA = new pAttributeDate();
                        break;
                    case AttributeType.typeFLOAT:
                        ipA = new pAttributeFloat();
                        break;
                    case AttributeType.typeSTRING_100000:
                        ipA = new pAttributeTextarea();
                        break;
                    case AttributeType.typeSELECT_MULTI_FIXED:
                        ipA = new pAttributeCheckListbox();
                        break;
                    default:
                        return;
                }
                (ipA as Control).Dock = DockStyle.Top;
                pContent.Controls.Add(ipA as Control);                    
                ipA.UpdateGui(column);
                ipA.UpdateGuiData(actualItem);
            }

        }

        #endregion

    }
}
