/*
 * Checks the codebook filter toolbar against filters saved through the shared Designer fixture. A
 * fast filter saved with empty conditions is chosen on the toolbar, and the filter the toolbar
 * returns carries the search text while the saved one stays empty. Range text is split between a
 * lower and an upper bound condition. Each toolbar is put on a Form before it gets Infrastructure,
 * and FastFilters is set before SelectedFastFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;
using Constraint = Quaretix.InShop.Designer.Constraint;
using Filter = Quaretix.InShop.Designer.Filter;

namespace InShop.Tests.DesignerTools
{
	/// <summary>
	/// The codebooks' filter toolbar: a fast filter chosen under the search button is a saved filter with
	/// empty conditions, which the text typed into the search box fills.
	/// </summary>
	[Collection("Designer")]
	public class ToolbarTests
	{
		readonly DesignerFixture designer;

		public ToolbarTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		/// <summary>A fast filter saved for the module (empty conditions), read back the way BaseCodebook loads them.</summary>
		FastFilter SavedFastFilter(string name, params SelectCondition[] conditions)
		{
			// Builds one AND level of the given conditions under the module and the current
			// account, marks it fast and saves it; the lookup by filter.ID below relies on
			// SaveFilter setting that ID.
			Filter filter = new Filter();
			filter.Name = name;
			filter.ModuleID = DesignerFixture.ModuleID;
			filter.AccountID = designer.Core.UserSession.IDAccount;
			filter.IsFast = true;
			FilterLevel level = new FilterLevel();
			level.LogicalOperator = EnumLogicalOperator.AND;
			foreach (SelectCondition condition in conditions)
				level.SelectConditions.Add(condition);
			filter.Levels.Add(level);
			designer.FilterManager.SaveFilter(filter);

			// Single throws unless the saved filter is listed exactly once among the module's fast
			// filters.
			Filter saved = designer.FilterManager.GetFastFilters(DesignerFixture.ModuleID).Single(f => f.ID == filter.ID);
			// The toolbar gets the full filter from GetFilter, and only the name comes from the
			// fast filter listing.
			return new FastFilter(designer.FilterManager.GetFilter(saved.ID), saved.Name);
		}

		SelectCondition Empty(string constraint, EnumSearchOperator op)
		{
			SelectCondition condition = new SelectCondition();
			condition.Constraint = designer.FilterManager.GetConstraints(DesignerFixture.ModuleID).Single(c => c.ConstraintName == constraint);
			condition.SearchOperator = op;
			// For the Name constraint this default is the empty string, as the check after the
			// first search shows.
			condition.Value = FilterManager.GetConditionDefaultValue(condition.Constraint);
			return condition;
		}

		[Fact]
		public void FastFilterTakesTheSearchTextIntoItsEmptyConditions()
		{
			FastFilter byName = SavedFastFilter("ByName", Empty("Name", EnumSearchOperator.LIKE));
			// Two conditions on one constraint, lower bound first; the values asserted later
			// follow this order.
			FastFilter byRange = SavedFastFilter("ByRange", Empty("IDLanguage", EnumSearchOperator.HIGHEREQUAL), Empty("IDLanguage", EnumSearchOperator.LESSEQUAL));

			using (Form form = new Form())
			{
				FilterToolbarControl toolbar = new FilterToolbarControl();
				form.Controls.Add(toolbar);
				toolbar.Infrastructure = designer.Infrastructure;
				toolbar.FastFilters = new List<FastFilter> { byName, byRange };
				ToolStripItem search = toolbar.ToolBar.Items["edtSearch"];

				// plain search mode: no fast filter
				search.Text = "tina";
				// With no selected fast filter the toolbar returns no filter, whatever text is
				// typed.
				Assert.Null(toolbar.FastFilter);

				toolbar.SelectedFastFilter = byName;
				Assert.Same(byName, toolbar.ActiveFastFilter);
				// Read after the selection, so text typed before it is still applied.
				Filter filter = toolbar.FastFilter;
				Assert.Equal("tina", filter.Levels[0].SelectConditions[0].Value);
				Assert.Equal("Čeština", FilterTests.Languages(designer, filter).Cast<Language>().Single().Name);

				// the saved filter keeps its empty condition, so the next text is taken too
				Assert.Equal(string.Empty, byName.Filter.Levels[0].SelectConditions[0].Value);
				search.Text = "glish";
				// A FastFilter read after new text carries that text, and it matches only English.
				Assert.Equal("English", FilterTests.Languages(designer, toolbar.FastFilter).Cast<Language>().Single().Name);

				// a range goes to the lower and the upper bound
				toolbar.SelectedFastFilter = byRange;
				search.Text = "2-7";
				filter = toolbar.FastFilter;
				// With 2-7 the HIGHEREQUAL condition gets 2 and the LESSEQUAL one gets 7, both as
				// ints.
				Assert.Equal(new object[] { 2, 7 }, filter.Levels[0].SelectConditions.Select(c => c.Value).ToArray());
				Assert.Equal("English", FilterTests.Languages(designer, filter).Cast<Language>().Single().Name);
			}
		}

		[Fact]
		public void ARangeFromANegativeNumberGoesToTheLowerAndTheUpperBound()
		{
			FastFilter byRange = SavedFastFilter("ByNegativeRange", Empty("IDLanguage", EnumSearchOperator.HIGHEREQUAL), Empty("IDLanguage", EnumSearchOperator.LESSEQUAL));

			using (Form form = new Form())
			{
				FilterToolbarControl toolbar = new FilterToolbarControl();
				form.Controls.Add(toolbar);
				toolbar.Infrastructure = designer.Infrastructure;
				toolbar.FastFilters = new List<FastFilter> { byRange };
				toolbar.SelectedFastFilter = byRange;

				// The leading minus stays with the first number, so the split falls at the second
				// hyphen: -5 and 7.
				toolbar.ToolBar.Items["edtSearch"].Text = "-5-7";
				Filter filter = toolbar.FastFilter;
				Assert.Equal(new object[] { -5, 7 }, filter.Levels[0].SelectConditions.Select(c => c.Value).ToArray());
				// Contains rather than Single, because the wider range may match more than one
				// language.
				Assert.Contains("English", FilterTests.Languages(designer, filter).Cast<Language>().Select(l => l.Name));
			}
		}

		[Fact]
		public void TheDisableLanguageButtonTellsItsListener()
		{
			using (Form form = new Form())
			{
				LangAttributesToolbar toolbar = new LangAttributesToolbar();
				form.Controls.Add(toolbar);
				int told = 0;
				toolbar.OnDisableLangAttrs += delegate { told++; };
				toolbar.Infrastructure = designer.Infrastructure;
				ToolStripItem disable = toolbar.Controls.OfType<ToolStrip>().Single().Items["tsDisableLang"];
				Assert.True(disable.Enabled);

				disable.PerformClick();
				Assert.Equal(1, told);
			}
		}

		[Fact]
		public void ThisMonthChosenInWeekModeTellsTheListenersOfTheNewPeriod()
		{
			using (Form form = new Form())
			{
				FilterToolbarControl toolbar = new FilterToolbarControl();
				form.Controls.Add(toolbar);
				toolbar.Infrastructure = designer.Infrastructure;
				DateToolbar dates = toolbar.DateToolbar;
				dates.ShorthandPeriod = ShorthandPeriodEnum.ThisWeek;
				Assert.Equal(PeriodSelectionTypeEnum.Week, dates.PeriodSelectionType);

				List<Period> told = new List<Period>();
				// Attached after the week choice, so only the month change is recorded, with the
				// Period current when the event is raised.
				dates.DateChanged += delegate { told.Add(dates.Period); };
				// the switch to months shows the month of this week's Monday, mostly this month
				dates.ShorthandPeriod = ShorthandPeriodEnum.ThisMonth;

				Period thisMonth = new Period(DateTime.Today.Year, DateTime.Today.Month);
				Assert.Equal(thisMonth, dates.Period);
				// Exactly one DateChanged, and by the time it is raised the Period already holds
				// this month.
				Assert.Equal(new[] { thisMonth }, told.ToArray());
			}
		}
	}
}
