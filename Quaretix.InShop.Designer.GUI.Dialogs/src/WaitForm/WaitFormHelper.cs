using System;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.WaitForm
{
    /// <summary>
    /// Okno čekání s textem a ukazatelem průběhu pro dlouhé operace. S ownThread = false okno
    /// patří vláknu, které helper vytvořilo (to má volat i ostatní metody, progressBar je jeho
    /// ovládací prvek); každá změna okno hned překreslí, takže stačí i smyčka bez DoEvents.
    /// S ownThread = true má okno vlastní vlákno se smyčkou zpráv: zůstane živé, i když volající
    /// vlákno zpracovává zprávy jen občas nebo vůbec (pracovní vlákno, synchronní stahování);
    /// metody lze pak volat z kteréhokoli vlákna.
    /// </summary>
    public class WaitFormHelper : IDisposable
    {
        public delegate void Close_Delegate();

        /// <summary>
        /// Vyvolá se, když uživatel okno čekání zavře; okno se tím jen skryje.
        /// </summary>
        public event Close_Delegate Close_Event;

        private WaitDialog form;
        private Thread thread;
        private volatile bool closing = false;
        private bool disposed = false;

        public WaitFormHelper(DesignerInfrastructure infrastructure, bool ownThread)
        {
            string caption = infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString(0) : string.Empty;
            if (ownThread)
            {
                using (ManualResetEvent ready = new ManualResetEvent(false))
                {
                    thread = new Thread(delegate()
                    {
                        form = CreateForm(caption);
                        ready.Set();
                        // The window's own message loop, until Dispose.
                        while (!closing)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        form.AllowClose = true;
                        form.Close();
                        form.Dispose();
                    });
                    thread.IsBackground = true;
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.WaitOne();
                }
            }
            else
                form = CreateForm(caption);
        }

        private WaitDialog CreateForm(string caption)
        {
            WaitDialog dialog = new WaitDialog();
            dialog.Text = caption;
            // Okno se vytvoří hned, aby šlo volat Invoke dřív, než se poprvé zobrazí.
            IntPtr handle = dialog.Handle;
            dialog.UserClosed += new EventHandler(dialog_UserClosed);
            return dialog;
        }

        private void dialog_UserClosed(object sender, EventArgs e)
        {
            if (Close_Event != null)
                Close_Event();
        }

        /// <summary>
        /// Provede akci ve vlákně okna a okno překreslí.
        /// </summary>
        private void Run(MethodInvoker action)
        {
            if (disposed)
                return;
            MethodInvoker body = delegate()
            {
                action();
                if (form.Visible)
                    form.Refresh();
            };
            if (form.InvokeRequired)
                form.Invoke(body);
            else
                body();
        }

        /// <summary>
        /// Ukazatel průběhu okna (pro ownThread = false).
        /// </summary>
        public ProgressBar progressBar
        {
            get { return form.ProgressBar; }
            set { form.ProgressBar = value; }
        }

        public void SetInfoLabel(string text)
        {
            Run(delegate() { form.InfoLabel.Text = text; });
        }

        public void Show()
        {
            Run(delegate()
            {
                if (!form.Visible)
                    form.Show();
                form.Activate();
            });
        }

        public void Hide()
        {
            Run(delegate() { form.Hide(); });
        }

        public void SetProgressBarMaxValue(int value)
        {
            Run(delegate()
            {
                ProgressBar bar = form.ProgressBar;
                bar.Maximum = Math.Max(value, bar.Minimum);
                if (bar.Value > bar.Maximum)
                    bar.Value = bar.Maximum;
            });
        }

        /// <summary>
        /// Hodnota mimo rozsah ukazatele se ořízne na jeho minimum nebo maximum.
        /// </summary>
        public void SetProgressBarValue(int value)
        {
            Run(delegate()
            {
                ProgressBar bar = form.ProgressBar;
                bar.Value = Math.Min(Math.Max(value, bar.Minimum), bar.Maximum);
            });
        }

        public void IncreaseProgressBarValue(int step)
        {
            Run(delegate()
            {
                ProgressBar bar = form.ProgressBar;
                bar.Value = Math.Min(Math.Max(bar.Value + step, bar.Minimum), bar.Maximum);
            });
        }

        /// <summary>
        /// Zavře okno; další volání už nic nedělají.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;
            if (thread != null)
            {
                closing = true;
                if (Thread.CurrentThread != thread)
                    thread.Join();
            }
            else
            {
                form.AllowClose = true;
                form.Close();
                form.Dispose();
            }
            disposed = true;
        }
    }
}
