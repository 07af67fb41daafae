/*
 * Writes through LogObject in file mode into a temporary folder and reads back the day's log file,
 * named yyyyMMdd.logfile after the current date. Records are queued, so the tests either call
 * FlushQueue before reading or rely on the queue writing itself once it holds 100 records.
 * MinimalMessagePriority filters by number: a record whose priority is higher than the minimum is
 * dropped.
 */
using System;
using System.IO;
using System.Linq;
using Quaretix.InShop.Misc.Logging;
using Xunit;

namespace InShop.Tests.Data
{
	/// <summary>
	/// LogObject in file mode, as the Designer creates it: new LogObject(true, logFolder).
	/// </summary>
	public class LoggingTests : IDisposable
	{
		private readonly string logDir = Path.Combine(Path.GetTempPath(), "inshop-log-" + Guid.NewGuid().ToString("N"));

		public LoggingTests() { Directory.CreateDirectory(logDir); }

		public void Dispose() { Directory.Delete(logDir, true); }

		/// <summary>
		/// Worked out from DateTime.Now on every read, so it names the file for the day the test
		/// runs.
		/// </summary>
		private string DayLogFile { get { return Path.Combine(logDir, DateTime.Now.ToString("yyyyMMdd") + ".logfile"); } }

		[Fact]
		public void MessageAndActionLandInTheDaysLogFile()
		{
			LogObject log = new LogObject(true, logDir);
			log.MinimalMessagePriority = 5;

			Assert.True(log.WriteMessage(new MessageLogRequest(LogFileIdentifier.BusinessLayer, 3, "Order saved", "order 42", DateTime.Now, LogRequestType.Information)));
			Guid action = log.StartAction(new ActionLogRequest(LogFileIdentifier.DatabaseLayer, 4, 0, "Import products", "batch 7", LogRequestType.Information));
			Assert.True(log.FinishAction(action, "done"));
			log.FlushQueue();

			string[] lines = File.ReadAllLines(DayLogFile);
			// One line for the message, and two for the action: its start and its finish.
			Assert.Equal(3, lines.Length);
			// The leading field is 1 for the BusinessLayer record and 2 for the DatabaseLayer
			// ones, followed by the priority; M marks a message, AS and AF an action's start and
			// finish.
			Assert.StartsWith("1\t3\tM;3;", lines[0]);
			Assert.Contains("Order saved", lines[0]);
			Assert.StartsWith("2\t4\tAS;4;", lines[1]);
			Assert.StartsWith("2\t4\tAF;4;", lines[2]);
			Assert.Contains(";done;", lines[2]);
			// start and finish carry the same action id
			Assert.Contains(action.ToString().ToUpper(), lines[1]);
			Assert.Contains(action.ToString().ToUpper(), lines[2]);
		}

		[Fact]
		public void RecordsAboveMinimalPriorityStayOutAndUnknownActionsDoNotFinish()
		{
			LogObject log = new LogObject(true, logDir);
			log.MinimalMessagePriority = 5;

			// dropped, but reported as success
			Assert.True(log.WriteMessage(new MessageLogRequest(6, "verbose")));
			// Priority 5 equals the minimum and is kept, while priority 6 is above it and was
			// dropped.
			Assert.True(log.WriteMessage(new MessageLogRequest(5, "kept")));
			// an action nobody would take returns the marker id, which finishes as a no-op
			Guid skipped = log.StartAction(new ActionLogRequest(9, "skipped"));
			Assert.True(log.FinishAction(skipped));

			// Finishing removes the action, so a second finish of it and a finish of an unknown id
			// both return false.
			Guid action = log.StartAction(new ActionLogRequest(2, "once"));
			Assert.True(log.FinishAction(action));
			Assert.False(log.FinishAction(action));
			Assert.False(log.FinishAction(Guid.NewGuid()));
			log.FlushQueue();

			string text = File.ReadAllText(DayLogFile);
			Assert.Contains("kept", text);
			Assert.DoesNotContain("verbose", text);
			Assert.DoesNotContain("skipped", text);
			// The start and finish lines both carry the description, which gives two lines.
			Assert.Equal(2, File.ReadAllLines(DayLogFile).Count(l => l.Contains("once")));
		}

		[Fact]
		public void QueueIsWrittenByItselfAtHundredRecords()
		{
			// No MinimalMessagePriority is set here, and the priority 1 records pass the default
			// setting.
			LogObject log = new LogObject(true, logDir);

			for (int i = 0; i < 99; i++)
				log.WriteMessage(new MessageLogRequest(1, "message " + i));
			// With 99 queued records and no flush, the file has not been written yet.
			Assert.False(File.Exists(DayLogFile));

			log.WriteMessage(new MessageLogRequest(1, "message 99"));
			// The hundredth record writes the whole queue at once, all 100 lines.
			Assert.Equal(100, File.ReadAllLines(DayLogFile).Length);
		}
	}
}
