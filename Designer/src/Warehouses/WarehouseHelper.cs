/*
 * Loads the warehouse list when constructed and lets the caller pick one. The pick can come
 * silently from a single warehouse or from an index remembered in config, or else from a
 * WarehouseSelection dialog. After OK in the dialog, changed data is saved and every warehouse
 * flagged IsNew gets its database built by running an install SQL script with per-warehouse
 * placeholders, while a wait form shows progress. The chosen index and the show-next-time flag are
 * written to config.xml only when they differ from the stored values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.WaitForm;

namespace Quaretix.InShop.Designer.Warehouses {
    public class WarehouseHelper {
        public delegate void OnFormShown(WarehouseSelection frm);
        /// <summary>
        /// Raised from frm_Shown with the dialog instance, so subscribers can adjust the dialog
        /// once it is on screen.
        /// </summary>
        public event OnFormShown FormShown;
        Modules.DesignerInfrastructure infrastructure;
        /// <summary>
        /// Shared state: filled by ReadWarehouses, handed to and edited by the dialog, then saved
        /// and scanned for IsNew entries in SaveWarehouses.
        /// </summary>
        List<FullWarehouseInfo> warehouses;

        public List<FullWarehouseInfo> Warehouses {
            get { return warehouses; }
        }

        public WarehouseHelper(Modules.DesignerInfrastructure infrastructure) {
			this.infrastructure = infrastructure;
            ReadWarehouses();
        }

        /// <summary>
        /// The list is created only on the first call and the same instance is passed on later
        /// calls, so the object returned by Warehouses is not replaced.
        /// </summary>
        public void ReadWarehouses() {
            if (warehouses == null)
                warehouses = new List<FullWarehouseInfo>();
                        
            FullWarehouseInfo.ReadWareHouses(warehouses, infrastructure);

        }

        //Zobrazi dialog pro vyber skladu (v pripade, ze je v config.xml Shop.BusinessLayer.Login.ShowSelectWarehouseDialogNextTime uvedene nastaveni chova se podle nej)
        public bool SelectWarehouse(out FullWarehouseInfo warehouseInfo, out int index, bool starting) {
            // Both outputs get defined values first, so every return false leaves warehouseInfo
            // null and index -1 unless a later step has changed index.
            warehouseInfo = null;
            index = -1;

            // Both shortcuts apply only when starting; otherwise the dialog is shown even for zero
            // or one warehouse.
            if (warehouses.Count == 0 && starting) {
                GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1970), infrastructure.LanguageManager.GetString(1971), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

                //sklad je jen jeden, nechci zobrazovat dialog a rovnou vracime info
            if (warehouses.Count == 1 && starting) {
                warehouseInfo = warehouses[0];
                index = 0;
                return true;
            }

            WarehouseSelection frm = new WarehouseSelection(infrastructure, warehouses);
            try {
                frm.Shown += new EventHandler(frm_Shown);
                frm.ShowDialogCheckBoxEnabled = true;

                //dle configu resp. nactenych vlastnosti remembernewdialog a dalsich chovani se rozhod co delat...
                if (starting) {
                    // The remembered choice is used only when the flag reads exactly "0". Example:
                    // flag "0", SelectedWarehouse "2", three warehouses gives warehouses[2] with
                    // no dialog; "abc" becomes -1 and "5" is out of range, and both fall through
                    // to the dialog.
                    if (infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime") == "0") {
                        if (infrastructure.ConfigManager.ValueExists("Shop.BusinessLayer.Login", "SelectedWarehouse")) {
                            if (!int.TryParse(infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse"), out index)) index = -1;
                            if (index >= 0 && index <= warehouses.Count - 1) {
                                warehouseInfo = warehouses[index];
                                return true;
                            }
                        }
                    }
                }//-- konec if (starting)...

                // zobrazi se dialog skladu                        
                if (frm.ShowDialog() == DialogResult.OK) {
                    warehouseInfo = (FullWarehouseInfo)frm.SelectedWarehouse;
                    // The position stored as SelectedWarehouse comes from the selected entry's
                    // Tag, unboxed as an int, not from searching the list.
                    index = ((int)warehouseInfo.Tag);

                    // pri zmene dat ulozime sklady
                    if (frm.DataChanged) {
                        // Saving and database creation run only when the dialog reports edits; an
                        // unchanged OK skips both.
                        SaveWarehouses();
                    }

                    //ulozeni do config.xml . Shop.BusinessLayer.Login chova se podle nej
                    string showDialog = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime");
                    // These values are compared with the new ones so config is rewritten only on a
                    // real change. Example: stored "1" with the checkbox checked, and stored "2"
                    // with index 2, skips the write entirely.
                    string selectedWarehouse = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse");
                    // <2687> - pokud se nemeni hodnoty v ukladanych parametrech
                    if (!(((showDialog == "1") == frm.ShowDialogNextTime) && (selectedWarehouse == index.ToString())))
                    { 
                        try {
                            // pokud je povoleno zakazat zobrazeni dialogu pri startu
                            if (frm.ShowDialogCheckBoxEnabled)
                                infrastructure.ConfigManager.WriteValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime", frm.ShowDialogNextTime ? "1" : "0");
                            infrastructure.ConfigManager.WriteValue("Shop.BusinessLayer.Login", "SelectedWarehouse", index.ToString());
                            // The file goes to Config\config.xml under the application root, so
                            // writing can fail with UnauthorizedAccessException when that folder
                            // is protected.
                            infrastructure.ConfigManager.SaveConfig(System.IO.Path.Combine(infrastructure.DesignerPaths.ApplicationRoot,"Config\\config.xml"));
                        }
                        catch (UnauthorizedAccessException exc) {
                            //nemame opravneni na zapis...
                            if (OSSecurity.IsAdmin()) {
                                // jsme uz spusteni v rezimu spravce, mame problem s absenci persmissions...
                                MessageBox.Show(exc.Message, infrastructure.LanguageManager.GetString(3786), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            } else {
                                // nemame permissions a nejsme spusteni v rezimu spravce, nabidneme restart...
                                DialogResult res = MessageBox.Show(infrastructure.LanguageManager.GetString(3523) + "\n" + exc.Source + "\n" + exc.Message, infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                                // On Yes, only a successful elevated restart ends this thread; if
                                // the user declines or the restart fails, the method goes on and
                                // still returns true.
                                if (res == DialogResult.Yes) {
                                    // zkusime restart jako admin...
                                    if (OSSecurity.RestartElevated()) {
                                        // povedlo se restartovat desktop utility jako admin, ukonci aplikace bez chyby...
                                        Application.ExitThread();
                                    }
                                }
                            }
                        }
                    }// </2687>
                    // True is returned even when saving the config failed, because the selection
                    // itself is still valid.
                    return true;
                }
                return false;
            }
            finally {
                // The dialog is created before any branch, so this disposes it on every exit,
                // including the remembered-index return that never showed it.
                if (frm != null)
                    frm.Dispose();
            }
        }

        /// <summary>
        /// Warehouses are saved first, then new ones get their databases, so the stored data exists
        /// even if a script later fails.
        /// </summary>
        void SaveWarehouses() {
			FullWarehouseInfo.SaveWarehouses(warehouses, infrastructure);           
            CreateNewWarehouses();
        }

        /// <summary>
        /// Encodes the input as UTF-16 little-endian bytes, takes their MD5 and returns it as
        /// Base64; the 16-byte digest always gives 24 characters. Null input throws from GetBytes.
        /// </summary>
        public static string CreateHash(string inpPassword) {
            System.Text.UnicodeEncoding unicode = new System.Text.UnicodeEncoding();
            byte[] buffer = unicode.GetBytes(inpPassword);
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] md5Buffer = md5.ComputeHash(buffer);
            string base64PwdString = System.Convert.ToBase64String(md5Buffer);
            return base64PwdString;
        }

        void CreateNewWarehouses() {
            int count = 0;            
            foreach(FullWarehouseInfo info in warehouses)
                if (info.IsNew)
                    count++;

            // With no new warehouses, the method returns before any wait form is shown or the
            // script file is read.
            if (count == 0)
                return;

            using (WaitFormHelper helper = new WaitFormHelper(infrastructure, false)) {
                helper.SetInfoLabel(infrastructure.LanguageManager.GetString(1991));
                helper.Show();

                // One executor serves all new warehouses: the script is loaded once, and the
                // connection string and ReplaceTable entries are overwritten for each warehouse
                // before execution.
                CommandExecutor cmdEx = new CommandExecutor();
                cmdEx.Tag = helper;
                cmdEx.Progress += new CommandExecutor.OnProgress(cmdEx_Progress);   
                cmdEx.LoadCommandsFromFile(System.IO.Path.Combine(infrastructure.DesignerPaths.ApplicationRoot,"UpgradeDB\\installdb.sql"));

                for (int i = 0; i <= warehouses.Count - 1; i++)
                    if (warehouses[i].IsNew) {
                        // The script runs under the server login and password, while the user
                        // login and password only fill placeholders in the script.
                        cmdEx.ConnectionString = string.Format("Data Source={0}; User ID={1};Password={2}", warehouses[i].ServerName, warehouses[i].ServerLogin, warehouses[i].ServerPassword);
                        if (cmdEx.ReplaceTable.ContainsKey("<DBNAME>"))
                            cmdEx.ReplaceTable["<DBNAME>"] = warehouses[i].DatabaseName;
                        else cmdEx.ReplaceTable.Add("<DBNAME>", warehouses[i].DatabaseName);

                        // Single quotes are doubled so a login like O'Neil stays one SQL string
                        // literal; the Base64 hash needs no escaping.
                        cmdEx.ReplaceTable["<USERLOGIN>"] = warehouses[i].UserLogin.Replace("'", "''");
                        string md5Pwd = CreateHash(warehouses[i].UserPassword);
                        cmdEx.ReplaceTable["<USERPASSWORD>"] = md5Pwd;
                        helper.SetInfoLabel(string.Format(infrastructure.LanguageManager.GetString(1990), warehouses[i].WarehouseName));
                        
                        // A failure shows the exception and the executor's ActualCommand, then the
                        // loop continues with the next new warehouse.
                        try {
                            cmdEx.ExecuteCommands();
                        }
                        catch (Exception ex) {
                            GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2028),
                                                                  string.Format(infrastructure.LanguageManager.GetString(2029),ex.ToString(), cmdEx.ActualCommand),
                                                                                MessageBoxButtons.OK,
                                                                                MessageBoxIcon.Error,infrastructure.LanguageManager);
                        }
                }
            }
        }

        /// <summary>
        /// The wait form is reached through the Tag set at creation, so this handler only works for
        /// executors built in CreateNewWarehouses.
        /// </summary>
        void cmdEx_Progress(object sender, int index, int max) {
            ((WaitFormHelper)((CommandExecutor)sender).Tag).SetProgressBarMaxValue(max);
            ((WaitFormHelper)((CommandExecutor)sender).Tag).SetProgressBarMaxValue(index);
        }

        /// <summary>
        /// Forwards the dialog's Shown event as FormShown, casting the sender back to the
        /// WarehouseSelection that raised it.
        /// </summary>
        void frm_Shown(object sender, EventArgs e) {
            if (FormShown != null)
                FormShown((WarehouseSelection)sender);
        }
    }
}
