/*
 * Runs the export of an external designer program as one executor step and renames its output
 * files. Create_Invoked builds a status label that serves as the executor's control, and
 * Initialize_Invoked copies the designer path and shop key from the settings. Perform then drives
 * the designer: initialization and finishing run on the control's UI thread through Invoke, while
 * the start call runs on the calling thread. A cancel request is forwarded to the designer on the
 * UI thread.
 */
using System;
using System.Windows.Forms;


namespace Quaretix.InShop.DataExchange
{
    class Executor_DesignerExport : Executor_Base
    {
        protected string _DesignerPath;
        protected string _ShopKey;
        protected Label _lblStatus;
        /// <summary>
        /// Created in Perform; HandleCancelRequest does nothing until this field is set.
        /// </summary>
        InShop3Designer Designer;

        public Executor_DesignerExport(ExchangeFileNames FileNames, 
                                       DataExchangeSettings Settings, ExchangeParams Params)
            :
            base (FileNames, Settings, Params)
            
        {
        }

        protected override void Create_Invoked(object Sender, EventArgs Args)
        {
            base.Create_Invoked(Sender, Args);
            _lblStatus = new Label();
            _lblStatus.Text = "";

            _Control = _lblStatus;
        }

        protected override void SetCancelRequest()
        {
            base.SetCancelRequest();
            
            HandleCancelRequest();
        }

        /// <summary>
        /// Acts only once both the control and the designer exist. A cancel that comes earlier goes
        /// only through base.SetCancelRequest, and base.HandleCancelRequest is not called.
        /// </summary>
        protected override void HandleCancelRequest()
        {
            MethodInvoker method;

            if (_Control != null)
                if (Designer != null)
                {
                    _Control.Invoke(method = delegate
                    {
                        Designer.Cancel();
                    });
                    base.HandleCancelRequest();
                }
        }

        /// <summary>
        /// Always reports success. The path and key are kept in fields for Perform and are also
        /// written to InitParams.
        /// </summary>
        protected override void Initialize_Invoked(object Sender, InitParams_EventArgs Args)
        {
            _InitializeResult = true; // zatím není žádná podmínka

            _DesignerPath = _Settings.SelectedDesignerPath;
            _ShopKey = _Settings.SelectedShopKey;

            Args.InitParams.DesignerPath = _Settings.SelectedDesignerPath;
            Args.InitParams.ShopKey = _Settings.SelectedShopKey;
        }


        protected override EntityProcessingResult Perform()
        {
            string out_dir_path;
            EntityProcessingResult result;
            MethodInvoker method;

            // A cancel that arrived before Perform returns CANCELED without starting the designer.
            if (Cancelling)
                result = EntityProcessingResult.CANCELED;
            else
            {
                try
                {
                    Designer = new InShop3Designer(_DesignerPath);


                    // Init receives the control and runs through Invoke on the control's UI
                    // thread.
                    _Control.Invoke(method = delegate
                    {
                        _lblStatus.Text = "Čekám na dokončení exportu dat z inShop3 Designeru...";
                        Designer.RunAsExportToInShop4_Init(_Control);
                    });

                    switch(Designer.RunAsExportToInShop4_Start(_ShopKey))
                    {
                        case InShop3Designer.RunResultEnum.SUCCESS:
                            // Output is written to Data\Out under the designer path. Existing
                            // orders, orderitems and ordercomponents files are deleted first
                            // because File.Move throws when the target exists, and then zi-obj,
                            // zi-zbo and zi-ses are renamed to those names. A missing source file
                            // is skipped, which leaves its target absent.
                            out_dir_path = System.IO.Path.Combine(_DesignerPath, "Data\\Out");

                            if (System.IO.File.Exists(System.IO.Path.Combine(out_dir_path, "orders.txt")))
                                System.IO.File.Delete(System.IO.Path.Combine(out_dir_path, "orders.txt"));
                            if (System.IO.File.Exists(System.IO.Path.Combine(out_dir_path, "orderitems.txt")))
                                System.IO.File.Delete(System.IO.Path.Combine(out_dir_path, "orderitems.txt"));
                            if (System.IO.File.Exists(System.IO.Path.Combine(out_dir_path, "ordercomponents.txt")))
                                System.IO.File.Delete(System.IO.Path.Combine(out_dir_path, "ordercomponents.txt"));

                            if (System.IO.File.Exists(System.IO.Path.Combine(out_dir_path, "zi-obj.txt")))
                                System.IO.File.Move(System.IO.Path.Combine(out_dir_path, "zi-obj.txt"), System.IO.Path.Combine(out_dir_path, "orders.txt"));
                            if (System.IO.File.Exists(System.IO.Path.Combine(out_dir_path, "zi-zbo.txt")))
                                System.IO.File.Move(System.IO.Path.Combine(out_dir_path, "zi-zbo.txt"), System.IO.Path.Combine(out_dir_path, "orderitems.txt"));
                            if (System.IO.File.Exists(System.IO.Path.Combine(out_dir_path, "zi-ses.txt")))
                                System.IO.File.Move(System.IO.Path.Combine(out_dir_path, "zi-ses.txt"), System.IO.Path.Combine(out_dir_path, "ordercomponents.txt"));

                            result = EntityProcessingResult.SUCCESS;
                            break;

                        case InShop3Designer.RunResultEnum.CANCELLED:
                            result = EntityProcessingResult.CANCELED;
                            break;

                        default:
                            result = EntityProcessingResult.ERROR;
                            break;
                    }
                    // Finish runs on the UI thread after any start result. On success, the form
                    // that holds the status label is brought to the foreground and pending
                    // messages are processed.
                    _Control.Invoke(method = delegate
                    {
                        Designer.RunAsExportToInShop4_Finish();
                        if (result == EntityProcessingResult.SUCCESS)
                        {
                            _lblStatus.Text = "Export dat z inShop3 Designeru byl dokončen.";
                            IntPtr designerWindow = _Control.FindForm().Handle;
                            Win32API.SetForegroundWindow(designerWindow);
                            Application.DoEvents();
                        }
                        else
                            _lblStatus.Text = "Export dat z inShop3 Designeru se nezdařil.";
                    });

                }
                catch (Exception ex)
                {
                    // The error is shown in a message box and then rethrown to the caller.
                    MessageBox.Show("Při exportu dat z inShop3 Designeru došlo k výjimce " + ex.Message + " v " + ex.Source, 
                        "DataExchnage", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    throw ex;
                }
            }
            return result;
        }

        /// <summary>
        /// Left empty, so this executor sets no exchange status from its result.
        /// </summary>
        protected override void EvaluateResults()
        {
        }
    }
}
