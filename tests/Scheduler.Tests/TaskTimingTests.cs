/*
 * Checks when a scheduled task is due, using objects built in memory. Each test builds a task with
 * a TaskTiming and, when one is given, a last run. It then reads NextPlannedTime, isTimeToRun,
 * isInEnabledDays, the weekday bits or TaskState. The fixed start is a Monday at 10:00, so the
 * expected times can be worked out by hand.
 */
using System;
using System.Collections;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Scheduler;
using Xunit;

namespace InShop.Tests.Scheduler
{
	/// <summary>
	/// When a scheduled task is due (ScheduledTask.NextPlannedTime, nextRun, isTimeToRun) from its TaskTiming: new
	/// objects on a business core with the shop's business configuration and no database.
	/// </summary>
	public class TaskTimingTests
	{
		/// <summary>
		/// A Monday at 10:00; the weekday matters for the OnceInDays tests.
		/// </summary>
		static readonly DateTime Monday = new DateTime(2024, 3, 4, 10, 0, 0);
		readonly BusinessCore core;

		public TaskTimingTests()
		{
			Hashtable configTable = new Hashtable();
			configTable.Add("ConfigPath", Path.Combine(SchedulerDatabase.TestDir, "config"));
			// The DBEngine has no connection string, and these tests never save or reload a task.
			core = new BusinessCore(new DBEngine(), new LogObject(), new CacheManager(), configTable);
		}

		ScheduledTask Task(TimingTypeEnum type, int period, PeriodUnitEnum unit, DateTime start, DateTime lastRun)
		{
			ScheduledTask task = new ScheduledTask(core);
			TaskTiming timing = new TaskTiming(core);
			timing.TimingType = type;
			timing.Period = period;
			timing.PeriodUnit = unit;
			timing.BaseDateTime = start;
			timing.Enabled = true;
			task.TaskTiming = timing;
			// DateTime.MinValue stands for no run, and the task then gets no LastRun at all.
			if (lastRun != DateTime.MinValue)
			{
				ScheduledTaskRun run = new ScheduledTaskRun(core);
				run.Run = lastRun;
				task.LastRun = run;
			}
			return task;
		}

		[Theory]
		// every 2 hours from 20:00, not 22:00-06:00 (over midnight, both ends inside): 08:00 the next day
		[InlineData(20, 2, PeriodUnitEnum.Hour, 22, 6, "2024-03-05 08:00")]
		// every 30 minutes from 11:30, not 12:00-13:00: 13:30
		[InlineData(11.5, 30, PeriodUnitEnum.Minute, 12, 13, "2024-03-04 13:30")]
		// restricted all day: no run within three days, never
		[InlineData(20, 1, PeriodUnitEnum.Hour, 0, 23.99, "never")]
		public void RepeatedTaskSkipsItsRestrictedWindow(double startHour, int period, PeriodUnitEnum unit, double fromHour, double toHour, string expected)
		{
			// Fractional hours give minutes: 11.5 is 11:30 and 23.99 is about 23:59.
			DateTime start = Monday.Date.AddHours(startHour);
			ScheduledTask task = Task(TimingTypeEnum.Repeat, period, unit, start, start);
			// Both ends of the window are taken on the start day. In the second case, after the
			// last run at 11:30, the slots at 12:00, 12:30 and 13:00 fall inside the window, so
			// 13:30 is next.
			task.TaskTiming.RestrictedTime = new TimeInterval { From = Monday.Date.AddHours(fromHour), To = Monday.Date.AddHours(toHour) };

			DateTime next = task.NextPlannedTime;

			// DateTime.MaxValue means there is no next run, and it is printed as "never".
			Assert.Equal(expected, next == DateTime.MaxValue ? "never" : next.ToString("yyyy-MM-dd HH:mm"));
			if (next != DateTime.MaxValue)
			{
				// The task becomes due exactly at NextPlannedTime, and not one second before it.
				Assert.False(task.isTimeToRun(next.AddSeconds(-1)));
				Assert.True(task.isTimeToRun(next));
			}
		}

		[Fact]
		public void OnceInDaysRunsOnTheNextEnabledWeekdayAndNeverWithoutOne()
		{
			// With no weekday enabled there is no next run, so the value is MaxValue.
			ScheduledTask task = Task(TimingTypeEnum.OnceInDays, 1, PeriodUnitEnum.Day, Monday, Monday);
			Assert.Equal(DateTime.MaxValue, task.NextPlannedTime);

			task.TaskTiming.setDay((int)DayOfWeek.Wednesday, true);
			task.TaskTiming.setDay((int)DayOfWeek.Saturday, true);

			// Wednesday is the first enabled day after Monday, and the run keeps the start's time
			// of 10:00.
			Assert.Equal(new DateTime(2024, 3, 6, 10, 0, 0), task.NextPlannedTime);
			// The Saturday of that week is enabled, the Sunday after it is not, and Monday was
			// never set.
			Assert.True(task.isInEnabledDays(new DateTime(2024, 3, 9)));
			Assert.False(task.isInEnabledDays(new DateTime(2024, 3, 10)));
			Assert.False(task.TaskTiming.getDay((int)DayOfWeek.Monday));
		}

		[Fact]
		public void SettingOneWeekdayKeepsTheOtherStoredWeekdays()
		{
			ScheduledTask task = Task(TimingTypeEnum.OnceInDays, 1, PeriodUnitEnum.Day, Monday, Monday);
			// The BitArray is indexed by DayOfWeek, with Sunday as bit 0.
			BitArray days = new BitArray(7);
			days[(int)DayOfWeek.Monday] = true;
			days[(int)DayOfWeek.Wednesday] = true;
			task.TaskTiming.setDays(days);

			// setDay changes a single bit; Monday and Wednesday, set earlier through setDays, must
			// survive it.
			task.TaskTiming.setDay((int)DayOfWeek.Friday, true);

			Assert.True(task.TaskTiming.getDay((int)DayOfWeek.Monday));
			Assert.True(task.TaskTiming.getDay((int)DayOfWeek.Wednesday));
			Assert.True(task.TaskTiming.getDay((int)DayOfWeek.Friday));
			Assert.False(task.TaskTiming.getDay((int)DayOfWeek.Tuesday));
		}

		[Fact]
		public void TaskIsDueFromItsStartUntilItRunsAndNeverWhenDisabledOrBoundToAnotherComputer()
		{
			// A task that has never run is due from its start time onward.
			ScheduledTask neverRun = Task(TimingTypeEnum.Repeat, 1, PeriodUnitEnum.Day, Monday, DateTime.MinValue);
			Assert.False(neverRun.isTimeToRun(Monday.AddSeconds(-1)));
			Assert.True(neverRun.isTimeToRun(Monday));

			ScheduledTask daily = Task(TimingTypeEnum.Repeat, 1, PeriodUnitEnum.Day, Monday, Monday);
			Assert.Equal(Monday.AddDays(1), daily.NextPlannedTime);
			// Setting RunOnPC to this machine's name leaves the plan unchanged, while another name
			// makes the task never due, even at the latest time checked.
			daily.RunOnPC = Environment.MachineName;
			Assert.Equal(Monday.AddDays(1), daily.NextPlannedTime);
			daily.RunOnPC = "OTHER-COMPUTER";
			Assert.False(daily.isTimeToRun(DateTime.MaxValue.AddDays(-1)));
			daily.RunOnPC = string.Empty;
			// RunOnPC is emptied again, so the disabled timing is the only reason left for the
			// task not to be due.
			daily.TaskTiming.Enabled = false;
			Assert.False(daily.isTimeToRun(DateTime.MaxValue.AddDays(-1)));
		}

		[Fact]
		public void TaskStateFollowsTheLastRunAndTheTiming()
		{
			ScheduledTask task = Task(TimingTypeEnum.Repeat, 1, PeriodUnitEnum.Day, Monday, Monday);
			// A last run with no finish time reads as still executing.
			Assert.Equal(TaskStateEnum.EXECUTING, task.TaskState);

			task.LastRun.Finish = Monday.AddMinutes(5);
			task.LastRun.LastErrorCounter = 0;
			// Once the run has finished, the error counter chooses between WAITING and
			// WAITINGWITHERROR, and disabling the timing turns the latter into FINISHEDWITHERROR.
			Assert.Equal(TaskStateEnum.WAITING, task.TaskState);
			task.LastRun.LastErrorCounter = 1;
			Assert.Equal(TaskStateEnum.WAITINGWITHERROR, task.TaskState);
			task.TaskTiming.Enabled = false;
			Assert.Equal(TaskStateEnum.FINISHEDWITHERROR, task.TaskState);
		}
	}
}
