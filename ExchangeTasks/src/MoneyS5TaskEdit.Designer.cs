namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    partial class MoneyS5TaskEdit
    {
        /// <summary> 
        /// Variable nstiview chanonho designru.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Vyist vempory kad pouvan.
        /// </summary>
        /// <param name="disposing">iTrue pokud me mal vyist vechny spravovan prost zdroje; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kd vygenerovan pomoc Kodovho Editoru Windows Form

        /// <summary> 
        /// Metoda vyadovan pro podporu Kodovho editoru - neupravujte 
        /// jej obsah v editu kdu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
