/*
 * Deletes aged files from the exchange data connectors' log folders under two roots: the user's
 * personal documents folder and the machine-wide common documents folder. Run resolves both roots
 * and hands each to deleteDataInRoot. That method picks one connector folder or all three known
 * ones, and RemoveData walks each folder's log directories. RemoveDataInDir filters them by the
 * date in their name, and DeleteFiles removes files older than the age limit. A shared stop flag
 * is polled between steps, and the message, last phase and last exception fields keep the latest
 * progress and error details for the caller.
 */
using System;

using Quaretix.InShop.Modules.Scheduler;
using Microsoft.Win32;
using System.IO;
using System.Globalization;
using System.ComponentModel;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public class ClearExchangeDataTask : ITask
	{
		/// <summary>
		/// Registry path under HKLM whose "Common Documents" value gives the machine-wide documents
		/// folder.
		/// </summary>
		private const string RegShellPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";


		/// <summary>
		/// Set by Stop and read through isStopping under the same lock, so the running loops see a
		/// stop request at their next check.
		/// </summary>
		private bool _stopping = false;
		private string _message;
		private Exception _lastException;
		/// <summary>
		/// Updated by both progress reporters and by DeleteFiles' error handler, so after a failure
		/// it names the connector, log folder or directory last being worked on.
		/// </summary>
		private string _lastPhase;
		private string _ResultContext;

		private TaskInfrastructure _infrastructure;

		/// <summary>
		/// Static cache shared by all instances: once a non-empty path is found it is reused for
		/// the life of the process.
		/// </summary>
		private static string _commonDocumentsFolder;

		private bool isStopping()
		{
			lock (this)
			{
				return _stopping;
			}
		}
		
		/// <summary>
		/// Tries the registry value first and falls back to the common application data folder when
		/// the value is missing or empty.
		/// </summary>
		static string getCommonDocumentsFolder()
		{
			if (!string.IsNullOrEmpty(_commonDocumentsFolder))
				return _commonDocumentsFolder;

			try
			{
				// If the key does not exist, OpenSubKey yields null and GetValue throws, which the
				// catch below absorbs so the fallback is used.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(RegShellPath, false);
				_commonDocumentsFolder = key.GetValue("Common Documents") as string;
			}
			catch (Exception)
			{
				// ok, zkusime to pres System.Environment tridu
			}

			if (string.IsNullOrEmpty(_commonDocumentsFolder))
			{
				// Zkusime pouzit starsi zpusob
				//		data jsou ulozena v podadresari pro vsechny uzivatele
				_commonDocumentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			}
			
			return _commonDocumentsFolder;
		}

		public string Message
		{
			get { return _message; }
		}

		public Exception LastException
		{
			get { return _lastException; }
		}

		/// <summary>
		/// Faze úkolu ve které ke chybě došlo
		/// </summary>
		public string LastPhase
		{
			get { return _lastPhase; }
			set { _lastPhase = value; }
		}
		/// <summary>
		/// Vraceni popisu vysledku ukolu, ktery se zaznamena do Scheduler.ScheduledTaskToken.ResultContext polozky
		/// </summary>
		public string ResultContext 
		{
			get { return _ResultContext; }
			set { _ResultContext = value; }
		}


		/// <summary>
		/// Funkce inicializuje task a připraví jej ke spuštění
		/// </summary>
		/// <returns>
		/// True - všechno proběhlo v pořádku
		/// False - došlo k chybě, task nemůže být spuštěn
		/// </returns>
		public bool Init(TaskInfrastructure infrastructure)
		{
			_infrastructure = infrastructure;
			return true;
		}

		/// <summary>
		/// Funkce volána pro spuštění nastaveného úkolu
		/// </summary>
		/// <returns></returns>
		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			return Run(taskName, task, 0, null);
		 }
		/// <summary>
		/// Funkce volána pro spuštění nastaveného úkolu
		/// </summary>
		/// <returns></returns>
		/// 
		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{
			// Both results start at the enum default; if neither root exists, that default is what
			// is returned.
			TaskRunResultEnum personalResult = default(TaskRunResultEnum);
			TaskRunResultEnum result = default(TaskRunResultEnum);
			// First root: the connector data folder inside the current user's personal documents.
			string dataRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"InShop4\Datové konektory");
			int totalDeletedFiles = 0;
			int clearedDirectories = 0;
			int logDirs, logDeletedFiles, logCheckedDirs;
			if (Directory.Exists(dataRoot))
			{
				personalResult = deleteDataInRoot(taskName, task, RunID, scheduledTask, dataRoot, out logDeletedFiles, out logDirs, out logCheckedDirs);
				totalDeletedFiles += logDeletedFiles;
				clearedDirectories += logDirs;
			}
			// Second root: the same relative folder inside the common documents folder. If it is
			// missing, the personal result is used alone.
			dataRoot = Path.Combine(getCommonDocumentsFolder(), @"InShop4\Datové konektory");
			if (Directory.Exists(dataRoot))
			{
				result = deleteDataInRoot(taskName, task, RunID, scheduledTask, dataRoot, out logDeletedFiles, out logDirs, out logCheckedDirs);
				totalDeletedFiles += logDeletedFiles;
				clearedDirectories += logDirs;
			}
			else
				result = personalResult;

			// Merges the two outcomes with FAILED first, then FINISHEDWITHERROR. For example,
			// personal FINISHEDWITHERROR with common SUCCESS gives FINISHEDWITHERROR, and personal
			// FAILED overrides anything.
			if (personalResult == TaskRunResultEnum.FAILED)
				result = TaskRunResultEnum.FAILED;
			if (result != TaskRunResultEnum.FAILED && personalResult == TaskRunResultEnum.FINISHEDWITHERROR)
				result = TaskRunResultEnum.FINISHEDWITHERROR;

			// Totals cover both roots; the checked-directory counts are gathered but not reported
			// here.
			_message = string.Format("Deleted {0} files in {1} directories", totalDeletedFiles, clearedDirectories);
			return result;

		}

		/// <summary>
		/// Takes the connector name from Str1 and the age limit in days from Num1, then clears
		/// either that one connector folder or every known connector folder under RootDir.
		/// </summary>
		private TaskRunResultEnum deleteDataInRoot(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask, string RootDir, out int totalDeletedFiles, out int clearedDirectories, out int checkedDirectories)
		{
			
			string connectorName = task.Str1;
			int daysLive = task.Num1;
			// A zero or int.MinValue age falls back to 5 days. Negative values pass through, and
			// with them every file counts as old enough.
			if (daysLive == 0 || daysLive == int.MinValue)
				daysLive = 5;

			totalDeletedFiles = 0;
			clearedDirectories = 0;
			checkedDirectories = 0;

			if (!string.IsNullOrEmpty(connectorName))
			{
				// Maps case-insensitive short aliases to the connector folder names. Any other
				// name is used as a folder name unchanged.
				if (connectorName.ToLower() == "moneys5" || connectorName.ToLower() == "money s5")
					connectorName = "MoneyS5Connector";
				if (connectorName.ToLower() == "money" || connectorName.ToLower() == "money s3" || connectorName.ToLower() == "moneys3")
					connectorName = "MoneyConnector";
				if (connectorName.ToLower() == "pohoda")
					connectorName = "PohodaConnector";

				string connRoot = Path.Combine(RootDir, connectorName);

				TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;
				result = RemoveData(connRoot, daysLive, out clearedDirectories, out totalDeletedFiles, out checkedDirectories);
				return result;
			}
			else
			{
				// With no connector given, each known connector folder is processed in this order.
				string allConns = "MoneyS5Connector;MoneyConnector;PohodaConnector";
				string[] conns = allConns.Split(';');
				TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;
				foreach (string con in conns)
				{
					string dir = Path.Combine(RootDir, con);
					int tmpClears, tmpTotDelFiles, tmpCheckedDirs;
					result = RemoveData(dir, daysLive, out tmpClears, out tmpTotDelFiles, out tmpCheckedDirs);
					
					clearedDirectories += tmpClears;
					totalDeletedFiles += tmpTotDelFiles;
					checkedDirectories += tmpCheckedDirs;
					
					// The first connector that does not succeed ends the loop with its result. A
					// stop request is only checked after a connector has finished.
					if (result != TaskRunResultEnum.SUCCESS)
						break;
					if (isStopping())
					{
						return TaskRunResultEnum.CANCELLED;
					}
				}

					_message = string.Format("Deleted {0} files in {1} directories, checked {2} directories", totalDeletedFiles, clearedDirectories, checkedDirectories);
				return result;
			}
		}
		/// <summary>
		/// Walks the connector's log folder and hands each run directory to RemoveDataInDir,
		/// summing the counts through the ref parameters. A missing log folder counts as success
		/// with zero counts.
		/// </summary>
		private TaskRunResultEnum RemoveData(string connectorRoot, int minDaysOld, out int clearedDirectories, out int totalDeletedFiles, out int checkedDirectories)
		{
			totalDeletedFiles = 0;
			clearedDirectories = 0;
			checkedDirectories = 0;
			string logroot = Path.Combine(connectorRoot, "Logovací služba");
			
			if (!Directory.Exists(logroot))
				return TaskRunResultEnum.SUCCESS;

			string[] logDirs = Directory.GetDirectories(logroot);
			
			TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;
			int index = 0;
			// The connector folder's own name is used only as a label in progress reports.
			string connectorName = Path.GetFileName(connectorRoot);
			bool wasError = false;
			foreach (string logDir in logDirs)
			{
				index += 1;
				if (isStopping())
				{
					return TaskRunResultEnum.CANCELLED;
				}

				string subdir = Path.GetFileName(logDir);

				// novy zpusob je podle data a hlavne omez. pocet opakovani k dalsimu zpracovani
				if (subdir.Length == "2006-02".Length)
				{
					// Log subfolders whose name has the length of a year-month stamp are treated
					// as month containers, and their child directories are cleaned instead of the
					// folder itself.
					string[] monthDirs = Directory.GetDirectories(logDir);
					foreach (string subdir2 in monthDirs)
					{
						index += 1;
						if (isStopping())
						{
							return TaskRunResultEnum.CANCELLED;
						}
						// Index grows for month children too, but the total passed is only the
						// top-level count, so the progress percentage can go past 100.
						TaskRunResultEnum dirResult = RemoveDataInDir(connectorName, subdir2, index, logDirs.Length, minDaysOld, ref clearedDirectories,
							ref totalDeletedFiles, ref checkedDirectories, ref wasError);
						if (dirResult != TaskRunResultEnum.SUCCESS)
						{
							result = dirResult;
							// FINISHEDWITHERROR lets the walk continue; any other non-success
							// result, such as CANCELLED or FAILED, ends it at once.
							if (result != TaskRunResultEnum.FINISHEDWITHERROR)
								return result;
						}

					}
					
				}
				else
				{
					TaskRunResultEnum dirResult = RemoveDataInDir(connectorName, logDir, index, logDirs.Length, minDaysOld, ref clearedDirectories,
						ref totalDeletedFiles, ref checkedDirectories, ref wasError);
					if(dirResult != TaskRunResultEnum.SUCCESS)
					{
						result = dirResult;
						if(result != TaskRunResultEnum.FINISHEDWITHERROR)
							return result;
					}
				}
			}
			// Errors on individual files are collected in wasError, so a walk that otherwise
			// succeeded is downgraded to FINISHEDWITHERROR.
			if (result == TaskRunResultEnum.SUCCESS && wasError)
				return TaskRunResultEnum.FINISHEDWITHERROR;
			return result;
			
		}

		/// <summary>
		/// Cleans the TargetFiles and SourceFiles subfolders of one run directory. It skips the
		/// directory when its name parses as a timestamp younger than minDaysOld.
		/// </summary>
		private TaskRunResultEnum RemoveDataInDir(string connectorName, string dir, int index, int dirsCount, int minDaysOld, ref int clearedDirectories, ref int totalDeletedFiles, ref int checkedDirectories, ref bool wasError)
		{
			TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;
			string subdir = Path.GetFileName(dir);
			DateTime dirDate;
			CultureInfo info = CultureInfo.InvariantCulture;
			bool isOK = true;
			bool isDirOld;
			// Example: with a 5-day limit, a folder stamped 3 days ago is skipped. A name that
			// does not parse, or a limit of 0 or less, means the folder is processed and only the
			// per-file age check applies.
			if (minDaysOld > 0 && DateTime.TryParseExact(subdir, "dd-MM-yyyy-HH-mm-ss", info, DateTimeStyles.AssumeLocal , out dirDate))
			{
				isDirOld = dirDate.AddDays(minDaysOld).CompareTo(DateTime.Now) <= 0;
				if (!isDirOld)
					isOK = false;
			}

			// Only processed directories are counted as checked and reported as progress.
			if(isOK)
			{
				checkedDirectories += 1;
				ReportLog(index, dirsCount, connectorName, subdir);
				string dirPath = Path.Combine(dir, "TargetFiles");
				int targetFilesCount = 0;
				int sourcesFilesCount = 0;
				if (Directory.Exists(dirPath))
				{
					result = DeleteFiles(connectorName, subdir, dirPath, minDaysOld, out targetFilesCount);
					totalDeletedFiles += targetFilesCount;
					// CANCELLED or FAILED from DeleteFiles is returned at once. A partial error
					// only sets wasError so that SourceFiles is still cleaned.
					if (result != TaskRunResultEnum.SUCCESS && result != TaskRunResultEnum.FINISHEDWITHERROR)
						return result;
					else if (result == TaskRunResultEnum.FINISHEDWITHERROR)
						wasError = true;

				}
				dirPath = Path.Combine(dir, "SourceFiles");
				if (Directory.Exists(dirPath))
				{
					result = DeleteFiles(connectorName,subdir, dirPath, minDaysOld,out sourcesFilesCount);
					totalDeletedFiles += sourcesFilesCount;
					if (result != TaskRunResultEnum.SUCCESS && result != TaskRunResultEnum.FINISHEDWITHERROR)
						return result;
					else if (result == TaskRunResultEnum.FINISHEDWITHERROR)
						wasError = true;
				}

				// A directory counts as cleared only when at least one file was deleted from it.
				if (targetFilesCount + sourcesFilesCount > 0)
					clearedDirectories += 1;
				
			}
			// Reaching this point always yields SUCCESS; partial errors travel back to the caller
			// only through wasError.
			result = TaskRunResultEnum.SUCCESS;
			return result;

		}

		/// <summary>
		/// Deletes files whose last write time is at least minDaysOld days in the past, counting
		/// deletions and catching failures per file so one bad file does not stop the rest.
		/// </summary>
		private TaskRunResultEnum DeleteFiles(string connectorName, string logDir, string dir, int minDaysOld, out int deletedFiles)
		{
			string[] files = Directory.GetFiles(dir);
			int delCount = 0;
			int position = 0;
			bool wasError = false;
			string subdir = Path.GetFileName(dir);
			deletedFiles = 0;
			foreach (string file in files)
			{
				if (isStopping())
				{
					return TaskRunResultEnum.CANCELLED;
				}

				position += 1;
				try
				{
					// Progress here is the file position within this directory, not within the
					// whole task.
					ReportFile(position, files.Length, connectorName, logDir, subdir);
		
					DateTime time = File.GetLastWriteTime(file);
					// A file is old when its write time plus the limit is not later than now; for
					// example, a file written 6 days ago goes under a 5-day limit.
					if (time.AddDays(minDaysOld).CompareTo(DateTime.Now) <= 0)
					{
						File.Delete(file);
						delCount++;
					}
				}
				catch (Exception ex)
				{
					// Only the last failing file's details are kept; earlier errors in the same
					// directory are overwritten.
					_lastPhase = dir;
					_message = ex.Message + ", file: " + file;
					_lastException = ex;
					wasError = true;
				}
			}
				// The outcome is SUCCESS without errors, FINISHEDWITHERROR when errors occurred
				// but something was deleted, and FAILED when errors occurred and nothing was
				// deleted. For example, 3 deleted with 2 errors gives FINISHEDWITHERROR.
				deletedFiles = delCount;
				if (!wasError)
					return TaskRunResultEnum.SUCCESS;
				else if(delCount > 0)
					return TaskRunResultEnum.FINISHEDWITHERROR;
				else
					return TaskRunResultEnum.FAILED;
		}

		/// <summary>
		/// Runs only when someone subscribes to OnProgress, so the phase text is not updated
		/// without a listener. Math.Round rounds halves to even, so 1 of 8 gives 12.5 and reports
		/// 12.
		/// </summary>
		private void ReportLog(int position, int maxCount, string connectorName, string logDir)
		{
			if (OnProgress != null)
			{
				_lastPhase =  connectorName  + "." + logDir;
				double percent = 100d * position / maxCount;

				int rounded = (int)Math.Round( percent);
				ProgressChangedEventArgs args = new ProgressChangedEventArgs(rounded, null);
				OnProgress(this, args);
			}
		}

		/// <summary>
		/// Same percentage scheme as ReportLog, with a phase label that also names the TargetFiles
		/// or SourceFiles subfolder.
		/// </summary>
		private void ReportFile(int position, int maxCount, string connectorName, string logDir, string subdir)
		{
			if (OnProgress != null)
			{
				_lastPhase = connectorName + "." + logDir + "." + subdir;
				double percent = 100d * position / maxCount;

				int rounded = (int)Math.Round(percent);
				ProgressChangedEventArgs args = new ProgressChangedEventArgs(rounded, null);
				OnProgress(this, args);
			}
		}



		/// <summary>
		/// Only sets the flag; the work stops at the next isStopping check in a loop and returns
		/// CANCELLED.
		/// </summary>
		public void Stop()
		{
			lock(this)
			{
				_stopping = true;
			}
		}

		/// <summary>
		/// Raised with a rounded percentage and no user state.
		/// </summary>
		public event EventHandler<ProgressChangedEventArgs> OnProgress;
	}
}
