using System;
using System.Text;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Zapisuje chyby a udalosti Designeru do protokolu (LogObject infrastruktury).
    /// Designer vytvari LogObject v rezimu pro Designer, ktery zaznamy drzi ve fronte a zapisuje je
    /// do denniho souboru v adresari Log; chyba se proto zapise hned (FlushQueue), aby se neztratila,
    /// kdyz aplikace potom spadne.
    /// </summary>
    public class ProtocolSender
    {
        /// <summary>
        /// Chyby maji nejvyssi prioritu, takze projdou kazdou minimalni prioritou logu.
        /// </summary>
        private const int EXCEPTION_PRIORITY = (int)LogPriority.High;
        private const int EVENT_PRIORITY = (int)LogPriority.Standard;

        private static readonly ProtocolSender instance = new ProtocolSender();
        private static DesignerInfrastructure infrastructure;

        private ProtocolSender()
        {
        }

        public static ProtocolSender Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Infrastruktura pouzita u volani, ktera zadnou nepredavaji (a u tech, ktera predaji null).
        /// </summary>
        public static DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public void LogException(Exception ex)
        {
            LogException(ex, (DesignerInfrastructure)null, null);
        }

        public void LogException(Exception ex, string note)
        {
            LogException(ex, (DesignerInfrastructure)null, note);
        }

        public void LogException(Exception ex, DesignerInfrastructure infrastructure)
        {
            LogException(ex, infrastructure, null);
        }

        /// <summary>
        /// Zapise chybu (typ, zpravu, vnitrni chyby a zasobnik) s poznamkou volajiciho.
        /// Protokolovani nikdy nevyhodi vyjimku, aby nezakrylo puvodni chybu.
        /// </summary>
        public void LogException(Exception ex, DesignerInfrastructure infrastructure, string note)
        {
            if (ex == null)
                return;

            StringBuilder description = new StringBuilder();
            if (!string.IsNullOrEmpty(note))
                description.Append(note).Append(Environment.NewLine);
            for (Exception inner = ex; inner != null; inner = inner.InnerException)
            {
                description.Append(inner.GetType().FullName).Append(": ").Append(inner.Message).Append(Environment.NewLine);
                if (inner.StackTrace != null)
                    description.Append(inner.StackTrace).Append(Environment.NewLine);
            }

            Write(infrastructure, EXCEPTION_PRIORITY, ex.GetType().Name + ": " + ex.Message, description.ToString(), LogRequestType.Error);
        }

        public void LogEvent(string message)
        {
            LogEvent(message, null);
        }

        public void LogEvent(string message, DesignerInfrastructure infrastructure)
        {
            Write(infrastructure, EVENT_PRIORITY, message, string.Empty, LogRequestType.Information);
        }

        private void Write(DesignerInfrastructure infrastructure, int priority, string message, string description, LogRequestType requestType)
        {
            try
            {
                DesignerInfrastructure infra = infrastructure ?? ProtocolSender.infrastructure;
                LogObject log = infra != null ? infra.LogObject : null;
                if (log == null)
                {
                    // Bez infrastruktury (napr. pred prihlasenim) zustane zaznam jen ve vystupu ladeni.
                    System.Diagnostics.Trace.WriteLine(message + Environment.NewLine + description);
                    return;
                }

                MessageLogRequest request = new MessageLogRequest(LogFileIdentifier.PresentationLayer, priority, message, description, DateTime.Now, requestType);
                if (infra.BusinessCore != null && infra.BusinessCore.UserSession != null)
                    request.UserID = infra.BusinessCore.UserSession.IDAccount;
                log.WriteMessage(request);
                log.FlushQueue();
            }
            catch (Exception writeException)
            {
                System.Diagnostics.Trace.WriteLine(writeException.ToString());
            }
        }
    }
}
