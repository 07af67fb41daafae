/*
 * Runs a configured set of data checkers as one exchange action. The constructor reads the
 * dataExchange/dataCheckAction section and creates each checker by reflection with (BusinessCore,
 * UserData). It copies the name and enabled flag from configuration. ProcessAction walks every
 * checker in configuration order and reports a progress step for each through Next. It closes each
 * step as SKIPPED, SUCCESS or ABORT. All failures are gathered and thrown together as one
 * exception after the loop.
 */
using Quaretix.InShop.BusinessLayer;
using System.Collections.Generic;
using System.Text;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Akce ktera implementuje interface <see cref="Quaretix.InShop.DataExchange.IDataChecker"/>, nasledne spusti kontrolu nad lokalni a webovou databazi podle ruznych parametru
    /// </summary>
    public class DataCheckAction : BaseExchangeAction
    {
        /// <summary>
        /// Rebuilt at the start of every ProcessAction call. It stays null until the first call, so
        /// ErrorDataChecker is usable only after ProcessAction has run.
        /// </summary>
        private List<IDataChecker> errorDataChecker;
        /// <summary>
        /// Every configured checker, disabled ones included, in configuration order.
        /// </summary>
        private List<IDataChecker> checkers;
        /// <summary>
        /// Only the checkers enabled at construction time. Later changes to a checker's IsEnable do
        /// not update this list, though ProcessAction reads IsEnable live.
        /// </summary>
        private List<IDataChecker> activeCheckers;
        private BusinessCore businessCore;
        private DataTransfer.UserData userData;
        /// <summary>
        /// False when the section is missing, which makes ProcessAction return SKIPPED without
        /// running any checker.
        /// </summary>
        private bool isEnable;
        /// <summary>
        /// Passed unchanged to every CheckData call.
        /// </summary>
        private bool isContextCheck;

        /// <summary>
        /// Inicializuje instanci tridy <see cref="Quaretix.InShop.DataExchange.DataCheckAction"/>
        /// </summary>
        /// <param name="businessCore">BusinessCore</param>
        /// <param name="userData">Uzivatelske parametry</param>
        public DataCheckAction(BusinessCore businessCore, DataTransfer.UserData userData) : this(businessCore, userData, true)
        { }

        /// <summary>
        /// Inicializuje instanci tridy <see cref="Quaretix.InShop.DataExchange.DataCheckAction"/>
        /// </summary>
        /// <param name="businessCore">BusinessCore</param>
        /// <param name="userData">Uzivatelske parametry</param>
        /// <param name="isContextCheck">Kontext kontroly</param>
        public DataCheckAction(BusinessCore businessCore, DataTransfer.UserData userData, bool isContextCheck)
        {
            checkers = new List<IDataChecker>();
            activeCheckers = new List<IDataChecker>();

            // The result is null both when the section is not declared and when it is not a
            // DataCheckActionSection.
            DataCheckActionSection config = System.Configuration.ConfigurationManager.GetSection("dataExchange/dataCheckAction") as DataCheckActionSection;

            if (config == null)
            {
                isEnable = false;
            }
            else
            {
                isEnable = config.IsEnable;

                IDataChecker dataChecker;
                foreach (DataCheckerElement element in config.DataCheckers)
                {
                    // Each configured type must resolve through Type.GetType and have a public
                    // constructor taking (BusinessCore, UserData). It must also implement
                    // IDataChecker. Otherwise this throws and the action cannot be constructed.
                    dataChecker = (IDataChecker)System.Activator.CreateInstance(System.Type.GetType(element.Type, false), new object[] { businessCore, userData });
                    // Values from configuration overwrite whatever the checker's constructor set.
                    dataChecker.IsEnable = element.IsEnable;
                    dataChecker.Name = element.Name;
                    checkers.Add(dataChecker);

                    if (dataChecker.IsEnable)
                        activeCheckers.Add(dataChecker);
                }
            }


            this.businessCore = businessCore;
            this.userData = userData;
            this.isContextCheck = isContextCheck;
        }

        /// <summary>
        /// Vsechny systemy kontroly dat
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDataChecker> AllDataChecker
        {
            // Each call wraps the live list, so the result follows later changes but cannot be
            // used to modify the list.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<IDataChecker>(checkers); }
        }

        /// <summary>
        /// Povolene systemy kontroly dat
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDataChecker> ActiveDataChecker
        {
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<IDataChecker>(activeCheckers); }
        }

        /// <summary>
        /// Chybne systemy kontroly dat
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<IDataChecker> ErrorDataChecker
        {
            // Throws before the first ProcessAction run, because a ReadOnlyCollection cannot wrap
            // a null list.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<IDataChecker>(errorDataChecker); }
        }

        /// <summary>
        /// Nacte konfiguraci akce
        /// </summary>
        protected override void Load()
        {
            // The step count includes disabled checkers, because ProcessAction calls Next once for
            // every checker.
            _Count = checkers.Count;
            base.Load();
        }

        /// <summary>
        /// Spusti akci
        /// </summary>
        /// <returns></returns>
        protected override EnumFinishState ProcessAction()
        {
            // Cleared before the enable check, so even a skipped run leaves an empty error list.
            errorDataChecker = new List<IDataChecker>();
            StringBuilder stringBuilder = new StringBuilder();

            // Returns before any Next call, so no progress steps are reported.
            if (!isEnable)
                return EnumFinishState.SKIPPED;

            foreach (IDataChecker dataChecker in checkers)
            {
                // Cancellation is checked before the checker runs. Results of earlier checkers
                // stand, and this checker and the rest get no finish step.
                Next(dataChecker.Name, checkers.Count, out _Cancel, EnumFinishState.UNDEFINED);
                if (_Cancel)
                    return EnumFinishState.CANCELLED;

                if (!dataChecker.IsEnable)
                {
                    // A disabled checker still takes a progress step, closed as SKIPPED.
                    RunFinishSubAction(EnumFinishState.SKIPPED);
                }
                else if (dataChecker.CheckData(isContextCheck))
                {
                    RunFinishSubAction(EnumFinishState.SUCCESS);
                }
                else
                {
                    // A failed check is closed as ABORT, but the loop goes on so every remaining
                    // checker still runs.
                    RunFinishSubAction(EnumFinishState.ABORT);
                    errorDataChecker.Add(dataChecker);
                    stringBuilder.AppendLine(string.Format("{0} : {1}", dataChecker.Name, dataChecker.FailedReason));
                }
            }

            // Failures are thrown, not returned as WITHERRORS. For example, two failing checkers A
            // and B give a message of two lines, "A : reasonA" and "B : reasonB".
            if (errorDataChecker.Count > 0)
                throw new System.Exception(stringBuilder.ToString());

            // Reached only when no checker failed. Skipped checkers do not prevent success.
            return EnumFinishState.SUCCESS;
        }
    }
}
