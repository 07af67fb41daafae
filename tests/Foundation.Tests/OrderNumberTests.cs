/*
 * Tests OrderNumberConstructor, which reads a mask from the GENERAL section of the settings it is
 * given and builds document numbers from it. The mask is a list of tab-separated elements, each a
 * number and a format, followed by a bar-separated tail whose last two values are a day and a
 * month. Settings keeps its values in a dictionary and counts saves, so WriteElements can be
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;
using Xunit;

namespace InShop.Tests.Foundation
{
	public class OrderNumberTests
	{
		// The settings the shop hands in (BusinessCore's GENERAL section); kept in memory here.
		class Settings : ISettingSection
		{
			public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
			public int Saved;
			/// <summary>
			/// Keys join the subsection and the key with a slash; a missing key gives null, which
			/// the constructor takes as no mask.
			/// </summary>
			public object FindValue(string subsection, string key) { object v; return Values.TryGetValue(subsection + "/" + key, out v) ? v : null; }
			public void SetNewValue(string subsection, string key, object value) { Values[subsection + "/" + key] = value; }
			public void PrepareForUpdate() { }
			public void Save() { Saved++; }
		}

		static Settings WithMask(string mask)
		{
			Settings s = new Settings();
			s.SetNewValue("GENERAL", "DOCUMENTNUMBERMASK", mask);
			return s;
		}

		[Fact]
		public void BuildsOrderNumberFromConfiguredElements()
		{
			// With (42, 7) the elements give OBJ, today as yyyyMMdd, 7 as d3 = 007 and 42 as d5 =
			// 00042; this tail resets the counter at the first of the current month.
			OrderNumberConstructor c = new OrderNumberConstructor(WithMask("1:OBJ\t2:yyyyMMdd\t3:d3\t4:d5|1|3|31|12"));

			Assert.Equal("OBJ" + DateTime.Now.ToString("yyyyMMdd") + "007" + "00042", c.GetOrderNumber(42, 7));
			Assert.Equal(OrderNumberType.OrderNumber, c.GetOrderNumberType());
			Assert.Equal(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), c.GetNumericArrayResetDate());
		}

		[Fact]
		public void WrittenMaskReadsBackTheSameElements()
		{
			// Only the first colon separates the element's number from its value, so A:B stays
			// whole, as the reread number A:B0012 shows.
			Settings s = WithMask("1:A:B\t4:d4|1|5|15|6");
			OrderNumberConstructor c = new OrderNumberConstructor(s);
			// WriteElements saves once and writes back the same mask text it read.
			c.WriteElements();

			Assert.Equal(1, s.Saved);
			Assert.Equal("1:A:B\t4:d4|1|5|15|6", s.FindValue("GENERAL", "DOCUMENTNUMBERMASK"));
			OrderNumberConstructor again = new OrderNumberConstructor(s);
			Assert.Equal("A:B0012", again.GetOrderNumber(12, 0));
			DateTime ownDate = new DateTime(DateTime.Now.Year, 6, 15);
			// Day 15 and month 6 give 15 June of this year, or of the year before if that date is
			// still ahead.
			Assert.Equal(ownDate > DateTime.Now ? ownDate.AddYears(-1) : ownDate, again.GetNumericArrayResetDate());
		}

		[Fact]
		public void OwnResetDateStillAheadThisYearCountsFromThatDateAYearAgo()
		{
			DateTime tomorrow = DateTime.Today.AddDays(1);
			OrderNumberConstructor c = new OrderNumberConstructor(WithMask("4:d4|1|5|" + tomorrow.Day + "|" + tomorrow.Month));

			// On 31 December, tomorrow is 1 January of next year, and a year before that is 1
			// January of this year.
			DateTime expected = tomorrow.Year == DateTime.Now.Year ? tomorrow.AddYears(-1) : new DateTime(DateTime.Now.Year, 1, 1);
			Assert.Equal(expected, c.GetNumericArrayResetDate());
		}

		[Fact]
		public void MissingMaskGivesOneGlobalCounter()
		{
			OrderNumberConstructor c = new OrderNumberConstructor(new Settings());

			// Without a mask only the first argument is used, padded to five digits; the type is
			// global and the reset date is the smallest SQL date.
			Assert.Equal("00042", c.GetOrderNumber(42, 7));
			Assert.Equal(OrderNumberType.GlobalOrderNumber, c.GetOrderNumberType());
			Assert.Equal(SqlDateTime.MinValue.Value, c.GetNumericArrayResetDate());
		}
	}
}
