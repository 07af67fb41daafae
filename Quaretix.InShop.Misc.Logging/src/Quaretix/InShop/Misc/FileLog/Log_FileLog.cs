using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.IO.Compression;

namespace Quaretix.InShop.Misc.FileLog
{
	/// <summary>
	/// Trida pro loggovani, zapisuje vlakno nesetrvajici vystup do souboru ci jinak ho muze zasilat prijemcum.
	/// </summary>
	public class FileLog : IDisposable
	{
		/// <summary>
		/// Vyvolá se vždy jakmile se změní LoggingPriority.
		/// Pokud se vyvolá metoda z jiného vlakna je implicitne zajisteno, že bude vyvolána hned po dokončení zapisu.
		/// </summary>
		public event LoggingPriorityChangeDelegate LoggingPriorityChanged
		{
			add
			{
				lock (CacheAndTimerLock)
				{
					_LoggingPriorityChangedDelegates += value;
					// The new subscriber is called at once, under the lock, with _MinPriority
					// itself. This way it learns the current level without waiting for a change.
					if (value != null)
						value(_MinPriority);
				}
			}
			remove
			{
				lock (CacheAndTimerLock)
				{
					_LoggingPriorityChangedDelegates -= value;
				}
			}
		} //public event LoggingPriorityChangeDelegate LoggingPriorityChanged

		/// <summary>
		/// Vstupní metoda zajišťující vyvolání OnLoggingPriorityChanged delegátů. Používat metodu přímo nemá smysl.
		/// </summary>
		private void FireLoggingPriorityChanged()
		{
			// The Enabled, MinPriority and Dispose paths already hold CacheAndTimerLock, and
			// Monitor is reentrant. _lockTaken makes Exit run only if Enter succeeded.
			bool _lockTaken = false;
			try
			{
				// Disabled or disposed maps to NONE, so Write(string) and every priority below
				// NONE are dropped. Handlers run while the lock is held.
				Monitor.Enter(CacheAndTimerLock, ref _lockTaken);
				//-- 
				if (_Enabled && !_Disposed)
					_PrecalculatedMinLoggingPriority = _MinPriority;
				else
					_PrecalculatedMinLoggingPriority = LoggingPriority.NONE;
				//Translate and fire!
				if (_LoggingPriorityChangedDelegates != null)
					_LoggingPriorityChangedDelegates(_PrecalculatedMinLoggingPriority);
			}
			finally
			{
				if (_lockTaken)
					Monitor.Exit(CacheAndTimerLock);
			}
		}

		/// <summary>
		/// Pokud doslo prijde metoda jejiz delegat pro zmenu priority je registrovan.
		/// </summary>
		/// <param name="NewLoggingPriority">Nová hodnota LoggingPriority</param>
		public delegate void LoggingPriorityChangeDelegate(LoggingPriority NewLoggingPriority);


		/// <summary>
		/// Delegates for Log file priority (the lower is on the start, the fewer logging is going to be done)
		/// </summary>
		private LoggingPriorityChangeDelegate _LoggingPriorityChangedDelegates;
		/// <summary>
		/// Implicitní velikost souboru, do kdy se log bude zkoušet zálohovat.
		/// </summary>
		public static int DEF_MAX_LOG_SIZE = 20000000;

		/// <summary>
		/// Jméno souboru s logem
		/// </summary>
		private string _FileName;
		/// <summary>
		/// Interval zápisu do souboru
		/// </summary>
		private int _Interval;
		/// <summary>
		/// Max počet nezapsaných řádek v cache.
		/// </summary>
		private int _MaxCachedLines = 300;
		/// <summary>
		/// Fronta -cache, pokud se neco hlasi do logu
		/// </summary>
		private Queue<string> Cache;
		/// <summary>
		/// Locking 
		/// </summary>
		private Object CacheAndTimerLock = new Object();
		/// <summary>
		/// Časovač na zápis
		/// </summary>
		private System.Timers.Timer CacheFlushTimer;
		/// <summary>
		/// Pocitadlo chyb pri zapisu, pokud je jich vic nez 5 vypne se zapisovani do logu zcela
		/// </summary>
		private int _FlushErrorCounter;
		/// <summary>
		/// Privatni pole pro Disposed
		/// </summary>
		private Boolean _Disposed = false;

		/// <summary>
		/// Realná, doporučená log prioritou pro aktuální instanci logu, jako doopočítaná hodnota z _Enabled a _MinPriority
		/// </summary>
		private LoggingPriority _PrecalculatedMinLoggingPriority = LoggingPriority.NORMAL;

		/// <summary>
		/// Zapnuto/Vypnuto zařízení
		/// </summary>
		private bool _Enabled=true;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="FileName">Jméno souboru</param>
		/// <param name="Interval">Interval zapisu do souboru</param>
		public FileLog(string FileName, int Interval, LoggingPriority MinPriority, int MaxFileSize)
			: this(FileName, Interval, MinPriority, MaxFileSize, null)
		{
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="FileName">Jméno souboru</param>
		/// <param name="Interval">Interval zapisu do souboru</param>
		public FileLog(string FileName, int Interval, LoggingPriority MinPriority, int MaxFileSize, LoggingPriorityChangeDelegate PriorityChanged)
		{
			// Fields are set before subscribing and firing, because both read _MinPriority. A
			// handler passed here is called twice: first by the event add with _MinPriority, then
			// by FireLoggingPriorityChanged with the precalculated value.
			_FileName = FileName;
			_Interval = Interval;
			_MinPriority = MinPriority;
			_FlushErrorCounter = 0;
			_MaxFileSize = MaxFileSize;
			if (PriorityChanged != null)
				LoggingPriorityChanged += PriorityChanged;
			// This also replaces the initial NORMAL value of _PrecalculatedMinLoggingPriority.
			FireLoggingPriorityChanged();
		}

		/// <summary>
		/// Destructor - if somebody will forget to call Dispose, this is the Plan B
		/// </summary>
		~FileLog()
		{
			// Flushes queued lines but leaves the timer alone. Dispose(true) does not suppress
			// finalization, so this still runs afterwards, but it does nothing once _Disposed is
			// set.
			Dispose(false);
		}


		/// <summary>
		/// Zapnuto/Vypnuto zarizeni
		/// </summary>
		public bool Enabled
		{
			get
			{
				lock (CacheAndTimerLock)
				{
					return _Enabled;
				}
			}
			set
			{
				lock (CacheAndTimerLock)
				{
					// Fires only on an actual change. _Flush sets this to false while already
					// holding the lock, which works because the lock is reentrant.
					if (_Enabled != value)
					{
						_Enabled = value;
						FireLoggingPriorityChanged();
					}
				}
			}
		} //public bool Enabled		

		/// <summary>
		/// Maximaclni pocet bufferovanych radek (pokud dojde k nahromadeni, provede se flush na disk)
		/// </summary>
		public int MaxCachedLines
		{
			get
			{
				lock (CacheAndTimerLock)
				{
					return _MaxCachedLines;
				}
			}
			set
			{
				lock (CacheAndTimerLock)
				{
					_MaxCachedLines = value;
					// Lowering the limit below the queued count writes at once. A limit of 0 or
					// less makes every write flush.
					if ((Cache != null) && (Cache.Count > _MaxCachedLines))
					{
						_Flush();
					}
				}
			}
		} //int MaxCachedLines

		/// <summary>
		/// Radek v logu muze byt "HLASKA - PRIORITA", pokud je priorita vyssi nez cislo zde, radek je zapsan.
		/// nizsi -> ignorovano	
		/// </summary>
		private LoggingPriority _MinPriority;

		/// <summary>
		/// Reads without the lock, so callers can skip building text for filtered priorities. The
		/// result can miss a change made at the same moment.
		/// </summary>
		public bool PriorityEnabledTest(LoggingPriority Priority)
		{
			return (Priority >= _PrecalculatedMinLoggingPriority);
		}

		/// <summary>
		/// Zápis po řádkách, bez buferování do cache (do cache se zapíše ale v podstatě okamžitě)
		/// </summary>
		/// <param name="Text">text hlášky</param>
		/// <param name="Priority">priorita hlaky. Pokud je nizsi nez _MinPriority, hlaska se ignoruje.</param>
		public void Write(string Text, LoggingPriority Priority)
		{
			lock (CacheAndTimerLock)
			{
				if (Priority >= _PrecalculatedMinLoggingPriority)
				{
					ProtectedWrite(Text);
				}
			}
		}

		/// <summary>
		/// vrati text vyjimky jako string, rekurzivne i vsemi inner exceptions
		/// </summary>
		/// <param name="E"></param>
		private string GetExceptionErrorString(Exception E)
		{
			// Message and StackTrace are appended without a separator.
			if (E == null) return "No Exception to log.";
			StringBuilder sb = new StringBuilder();
			sb.Append(E.Message);
			sb.Append(E.StackTrace);
			// Caps the walk at 10 inner exceptions, and deeper ones are left out.
			int index = 0;
			Exception ie = E.InnerException;
			//-- dokud je inner exception -> dolu, a max level 10		
			while ((ie != null) && (index < 10))
			{
				sb.Append("\r\nInnerException=");
				sb.Append(ie.Message);
				sb.Append(ie.StackTrace);
				ie = ie.InnerException;
				index++;
			}
			return sb.ToString();
		} //private string GetExceptionErrorString(Exception E)

		/// <summary>
		/// Zapise Exception jako retezec do logu.
		/// </summary>
		public void Write(Exception E, LoggingPriority Priority)
		{
			Write(GetExceptionErrorString(E), Priority);
			// Flushes even when the line was filtered out. With nothing queued, _Flush does
			// nothing.
			Flush();
		}

		/// <summary>
		/// Zapise text do logu pokud vlakna (soucasne aplikace) jsou _MinPriority > 2147483647 (pokud neni v aplikaci nic - je tam NONE tj. vse vypnuto)
		/// </summary>
		/// <param name="Text">Text</param>
		public void Write(string Text)
		{
			lock (CacheAndTimerLock)
			{
				// Ignores any line priority: the line passes whenever the log is enabled and not
				// disposed, unless MinPriority itself is NONE.
				if (((int)_PrecalculatedMinLoggingPriority) < int.MaxValue)
				{
					ProtectedWrite(Text);
				}
			}
		}

		/// <summary>
		/// Zapis radku do cache
		/// </summary>
		protected void ProtectedWrite(string Text)
		{
			// The caller must hold CacheAndTimerLock. The queue and timer are created here and
			// dropped by _Flush once the queue is empty.
			if (Cache == null) Cache = new Queue<string>();

			// Null or empty text becomes a blank line with no timestamp.
			if (string.IsNullOrEmpty(Text))
				Cache.Enqueue("");
			else
			{
				DateTime now = DateTime.Now;
				string s = now.ToString("dd.MM.yyyy HH:mm:ss.fff");
				Cache.Enqueue(s + " - " + Text);
			}
			if (CacheFlushTimer == null)
			{
				// A one-shot timer is started with the first line of a batch, so that batch
				// reaches disk at most _Interval milliseconds later. Interval must be above zero
				// or the setter throws.
				CacheFlushTimer = new System.Timers.Timer();
				CacheFlushTimer.Interval = _Interval;
				CacheFlushTimer.AutoReset = false;
				CacheFlushTimer.Elapsed += new System.Timers.ElapsedEventHandler(CacheFlushTimer_Elapsed);
				CacheFlushTimer.Start();
			}
			if (Cache.Count > _MaxCachedLines)
			{
				_Flush();
			}
		} //private void ProtectedWrite(string Text)

		/// <summary>
		/// Zapise do souboru pokud interval vyprsi
		/// </summary>		
		private void CacheFlushTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Runs on a thread-pool thread. If the queue was already flushed and set to null,
			// _Flush does nothing.
			_Flush();
		}

		/// <summary>
		/// Flushne log soubor
		/// </summary>
		public void Flush()
		{
			_Flush();
		}

		/// <summary>
		/// Zapise z cache do souboru
		/// </summary>
		private void _Flush()
		{
			lock (CacheAndTimerLock)
			{
				if (Cache != null)
				{
					String ErrMes;
					try
					{
						FileInfo f = new FileInfo(_FileName);

						// Zero or negative disables rotation. The size is checked before writing,
						// so a file can pass the limit by one batch: with a 20000000 limit,
						// 19999000 bytes plus a 5000-byte batch gives 20004000, which is rotated
						// on the next flush.
						if (_MaxFileSize > 0)
						{
							if (f.Exists)
							{
								if (f.Length >= _MaxFileSize)
								{
									// On failed rotation, the error is queued and written into the
									// same oversized file.
									if (!BackupFile(out ErrMes)) Cache.Enqueue(ErrMes);
									// Uses a fresh FileInfo, since the old one holds state cached
									// before the move.
									f = new FileInfo(_FileName);
								}
							}
						}

						// AppendText creates the file when it is missing. The file is closed after
						// each batch, so rotation can move it.
						using (StreamWriter log = f.AppendText())
						{
							// If writing throws midway, lines already dequeued are lost and the
							// rest stay queued.
							while (Cache.Count > 0)
							{
								log.WriteLine(Cache.Dequeue());
							}
						}
						//Pokud se to povede, vyresetuju counter chyb
						_FlushErrorCounter = 0;
					}
					catch (Exception E)
					{
						// Up to 5 consecutive failures keep the queue and add an error line. The
						// sixth drops everything and disables the log, which notifies subscribers.
						// A success resets the count.
						_FlushErrorCounter++;
						//vytvorim hlasku, ze udalost nastala - az se uvolni soubor pro zapis zapisu s chybou se flushuji do logu
						if (_FlushErrorCounter <= 5)
						{
							Cache.Enqueue("EXCEPTION! " + E.Message + " v " + E.Source);

						}
						else
						{
							//uz vice nez 5 chyb vyrubim buffer, vyhodim vsechny radky diky ktereym to spadlo a vypnu log											  														
							//vypnu zapisovani, ale informuju pres event!!! az se flusnou logy se stane co musi stat pokud je to ono.
							Cache.Clear();
							Enabled = false;
						}
					}
					// An empty queue releases both the queue and the timer, so the next write
					// starts a new batch and timer.
					if (Cache.Count == 0)
					{
						Cache = null;
						CacheFlushTimer = null;
					}
				}
			}
		} //private void _Flush()
		/// <summary>
		/// Tries to rotate (backup) opened log file if the file (_FileName) exists. Deletes old backup file X.old.old and renames old backup file X.old to X.old.old + Renames actual log file X to X.old
		/// </summary>
		/// <param name="ErrorMessage">Returns error message</param>
		/// <returns>Indicates if operation was successfully done</returns>
		protected bool BackupFile(out String ErrorMessage)
		{

			// Also returns true when the log file does not exist.
			try
			{
				//-- ak uz zacalo logovacie novej session treba presunut and zalohovat
				FileInfo LogF = new FileInfo(_FileName);
				if (LogF.Exists)
				{
					string BackupF = _FileName + ".old";
					string OldBackupF = _FileName + ".old.old";


					FileInfo BackupInfo = new FileInfo(BackupF);
					// FileInfo.MoveTo throws when the target exists. So .old.old is deleted before
					// .old moves onto it, and .old is moved away before the log takes that name.
					if (BackupInfo.Exists)
					{
						FileInfo OldBackupInfo = new FileInfo(OldBackupF);
						if (OldBackupInfo.Exists) OldBackupInfo.Delete();
						BackupInfo.MoveTo(OldBackupF);
					}
					LogF.MoveTo(BackupF);
				} //if LogF.Exists
			} //try
			catch (Exception E)
			{
				ErrorMessage = E.Message + E.StackTrace;
				return false;
			} //catch Exception
			ErrorMessage = null;
			return true;
		} //static bool BackupFile(string FileName, out String ErrorMessage)

		public string FileName
		{
			get
			{
				lock (CacheAndTimerLock)
				{
					return _FileName;
				}
			}
		} //public string FileName

		private int _MaxFileSize;
		/// <summary>
		/// Log file minimum priority.
		/// </summary>
		public LoggingPriority MinPriority
		{
			get
			{
				lock (CacheAndTimerLock)
				{
					return _MinPriority;
				}
			}
			set
			{//zmena Property MinPriority - vyvolani udalosti LoggingPriorityChanged
				lock (CacheAndTimerLock)
				{
					if (_MinPriority != value)
					{
						_MinPriority = value;
						FireLoggingPriorityChanged();
					}
				}
			}
		}//public LoggingPriority MinPriority

		/// <summary>
		/// Disposed zajistuje kontrolu pouze jednou
		/// (potlaceni chybove hlasky kompilatoru)
		/// flushuje a provede ukonceni Timeru a Cache
		/// </summary>
		/// <param name="disposing"></param>
		public void Dispose(bool disposing)
		{
			// Flushes before releasing, so queued lines reach disk even from the finalizer. Second
			// and later calls do nothing.
			lock (CacheAndTimerLock)
			{
				if (!_Disposed)
				{
					_Flush();
					if (disposing)
					{
						// Runs only on an explicit dispose; the finalizer path does not touch the
						// managed timer.
						Cache = null;
						//uvolneni timeru
						if (CacheFlushTimer != null)
						{
							CacheFlushTimer.Dispose();
							CacheFlushTimer = null;
						}
					}
					_Disposed = true;
					// With _Disposed set, this publishes NONE, so later writes are dropped.
					FireLoggingPriorityChanged();
				}
			}

		} //public void Dispose(Boolean disposing)		

		/// <summary>
		/// Disposed zajistuje kontrolu pouze jednou
		/// (potlaceni chybove hlasky kompilatoru)
		/// Vola se z ven i ze systému
		/// </summary>      
		void IDisposable.Dispose()
		{
			// This is an explicit implementation, reachable through IDisposable or a using block.
			// Dispose(bool) is the public entry.
			Dispose(true);
		} //private void Dispose()			
	}//FileLog

	/// <summary>
	/// Priorita zapisu do logu (cim vyssi hodnota, tim dulezitejsi hlaska)
	/// </summary>
	public enum LoggingPriority
	{
		/// <summary>
		/// A higher value means more important. A line passes when its priority is at least the
		/// effective minimum, and NONE, being int.MaxValue, is above every other member.
		/// </summary>
		ALL = 0,
		DETAILED_DEBUG = 10,
		DEBUG = 20,
		LOW = 50,
		NORMAL = 100,
		HIGH = 150,
		ERROR = 200,
		/// <summary>
		/// Logovani vypnuto
		/// </summary>
		NONE = 2147483647
	}; //enum LoggingPriority
} //namespace Quaretix.InShop.Misc.FileLog
