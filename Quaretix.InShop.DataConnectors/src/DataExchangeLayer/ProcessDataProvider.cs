/*
 * Exchanges data by running an external program. Select and Update build one command line from the
 * binding's parameters plus each entity's exchange query. They run the program at the binding
 * address and wait up to the binding timeout. They then hand result analysis to
 * AnalyzeSelectResult or AnalyzeUpdateResult. Any exception raises the matching failed event, and
 * the completed event is raised afterwards in every case. Helpers poll for files to appear or
 * disappear and list the source and target data file paths of the entities' transforms and routes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;


namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class ProcessDataProvider:DataProvider
    {
        #region CallApplication

        /// <summary>
        /// The constructor is protected, so only derived providers are created.
        /// </summary>
        protected ProcessDataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase){}

        protected void CallApplication(string fileName, string arguments, int timeout)
        {
            debugMessage(string.Format("starting CallApplication(fileName='{0}', arguments='{1}', timeout={2}",fileName, arguments, timeout));
            // A missing executable is reported as InaccessibleAddressException before anything is
            // started.
            if (!File.Exists(fileName))
                throw new InaccessibleAddressException(string.Format(ExceptionsMessages.InaccessibleAddressException, fileName));
            LogManager.DataProviderMessage(MessageType.Info, fileName + arguments);

            Process p = null;
            try
            {
                ProcessStartInfo ps = new ProcessStartInfo(fileName, arguments);
                // With shell execute off, fileName must be a program that can be started directly.
                // It cannot be a document opened through a file association.
                ps.UseShellExecute = false;
                debugMessage("CallApplication - calling Process.Start as administrator");

                // If Process.Start returns null, the method only logs this and returns without an
                // error.
                p = Process.Start(ps);
                if (p != null)
                {        
                    debugMessage("CallApplication - process created, waiting to finish");
                    // The deadline is timeout seconds from now. Each pass waits at most one second
                    // in WaitForExit, so with timeout 30 the process is killed after roughly 30
                    // unsuccessful waits, possibly up to a second late.
                    DateTime _toDate = DateTime.Now.AddSeconds(timeout);
                    do
                    {
                        // The exit code is only logged. A nonzero code does not throw, so result
                        // analysis must detect failure itself.
                        if (p.HasExited)
                        {
                            debugMessage(string.Format("CallApplication - process finished, exit code {0}", p.ExitCode));
                            LogManager.DataProviderMessage(MessageType.Info, string.Format("Process finished with exit code {0}", p.ExitCode));
                        }
                        else if (_toDate < DateTime.Now)
                        {
                            debugMessage("CallApplication - process timeouted, calling Kill");
                            // After Kill the timeout exception propagates, and the finally block
                            // still releases the process handle.
                            p.Kill();
                            debugMessage("CallApplication - process killed");
                            throw new MethodTimeoutException(ExceptionsMessages.MethodTimeoutException);
                        }
                    } while (!p.WaitForExit(1000));
                }
                else
                {
                    debugMessage("CallApplication - process not created");
                }
                debugMessage("CallApplication end");
            }
            finally 
            {
                if (p != null)
                    p.Close();                    
            }
        }

        /// <summary>
        /// Entities without an Exchange are skipped. The remaining query strings are appended in
        /// entity order with no separator, so any spacing must come from the formatted strings
        /// themselves.
        /// </summary>
        protected void CallApplication(Binding binding, IEnumerable<ExchangeEntity> entites)
        {
            StringBuilder arguments = new StringBuilder(BuildBaseAppParamsString(binding.Parameters));
            foreach (ExchangeEntity entity in entites)
            {
                if (entity.Exchange == null)
                    continue;
                arguments.Append(ParseQueryString(entity.Mode, entity.Exchange.Query, entity.Exchange.Parameters));
            }

            CallApplication(binding.Address, arguments.ToString(), binding.Timeout);
        }

        

        /// <summary>
        /// Each parameter's Format gets {0} as Name and {1} as Value. For example, Format "
        /// /{0}:{1}" with Name "db" and Value "x" yields " /db:x".
        /// </summary>
        protected virtual string BuildBaseAppParamsString(IEnumerable<Parameter> parameters)
        {
            StringBuilder arguments = new StringBuilder();
            foreach (Parameter par in parameters)
                arguments.Append(string.Format(par.Format, par.Name, par.Value));
            return arguments.ToString();
        }
        
        #endregion


        #region CheckFiles

        public enum CheckFilesMethod
        {
            Exists,
            NotExists
        }

        /// <summary>
        /// Exists returns true only if every file exists, and NotExists only if none does. An empty
        /// list returns true.
        /// </summary>
        protected virtual bool CheckFiles(CheckFilesMethod method, IEnumerable<string> files)
        {
            foreach (string file in files)
                if ((method == CheckFilesMethod.Exists && !File.Exists(file)) ||
                    (method == CheckFilesMethod.NotExists && File.Exists(file)))
                    return false;
            return true;
        }

        /// <summary>
        /// Polls until every file reaches the wanted state or the deadline passes, which throws
        /// MethodTimeoutException. Because of the break, each pass removes at most one satisfied
        /// file.
        /// </summary>
        protected virtual void CheckFiles(CheckFilesMethod method, IEnumerable<string> files, int timeout)
        {
            DateTime todate = DateTime.Now.AddSeconds(timeout);
            List<string> chekFiles = new List<string>(files);
            while (chekFiles.Count > 0)
            {
                if (todate < DateTime.Now)
                {
                    throw new MethodTimeoutException(ExceptionsMessages.MethodTimeoutException);
                }

                try
                {
                    int i = 0;
                    for (; i < chekFiles.Count; i++)
                    {
                        string file = chekFiles[i];

                        if ((method == CheckFilesMethod.Exists && File.Exists(file)) ||
                            (method == CheckFilesMethod.NotExists && !File.Exists(file)))
                        {
                            LogManager.DataProviderMessage(MessageType.Info, string.Format("CheckFiles : File {0} {1}.", file, method));
                            chekFiles.RemoveAt(i);
                            i--;
                            // hack - dodan pro to aby se nepresouvali v urcitem okamziku vsechny soubory do backupniho adresare a cekalo se ,az to doalji zpracovani dokonci
                            break;
                        }

                    }
                }
                catch
                {
                    Thread.Sleep(100);
                }
            }
        }
        
        #endregion

        #region GetDataFiles
        /// <summary>
        /// Lists one path per route of every transform of every entity, including disabled routes,
        /// each combined with the channel's target location.
        /// </summary>
        protected virtual IEnumerable<string> GetTargetDataFiles(Channel channel, IEnumerable<ExchangeEntity> entites)
        {
            List<string> files = new List<string>();
            foreach (ExchangeEntity entity in entites)
            {
                foreach (DataTransformLayer.Transform transform in entity.Transfers)
                {
                    foreach (DataTransformLayer.Route route in transform.Routes)
                    {
                        files.Add(Path.Combine(channel.Locations.TargetDataLocation, route.TargetDataFile));
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Lists one path per transform, with location and file name trimmed of surrounding
        /// whitespace before they are combined.
        /// </summary>
        protected virtual IEnumerable<string> GetSourceDataFiles(Channel channel, IEnumerable<ExchangeEntity> entites)
        {
            List<string> files = new List<string>();
            foreach (ExchangeEntity entity in entites)
            {
                foreach (DataTransformLayer.Transform transform in entity.Transfers)
                {
                    files.Add(Path.Combine(channel.Locations.SourceDataLocation.Trim(), transform.SourceDataFile.Trim()));
                }
            }
            return files;
        }
        #endregion

        #region DataProvider implementation
        public override void Select(Channel channel)
        {
            // The state stays Uknow if the call or the analysis throws, and the completed event
            // then reports Uknow after the failed event.
            States state = States.Uknow;

            try
            {
                CallApplication(channel.Binding, channel.Entites);
                state = AnalyzeSelectResult(channel);
            }
            catch (Exception ex)
            {
                debugMessage("Error in Select: " + ex.Message);
                OnSelectFailed(new EventArgs<Exception>(ex));
            }

            OnSelectCompleted(new EventArgs<States>(state));
        }

        public override void Update(Channel channel)
        {
            States state = States.Uknow;

            try
            {
                CallApplication(channel.Binding, channel.Entites);
                state = AnalyzeUpdateResult(channel);
            }
            catch (Exception ex)
            {
                debugMessage("Error in Select: " + ex.Message);
                OnUpdateFailed(new EventArgs<Exception>(ex));
            }

            OnUpdateCompleted(new EventArgs<States>(state));
        }

        #endregion



    }
}
