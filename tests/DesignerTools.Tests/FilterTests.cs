using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.SettingControls;
using Xunit;
using Constraint = Quaretix.InShop.Designer.Constraint;
using Filter = Quaretix.InShop.Designer.Filter;

namespace InShop.Tests.DesignerTools
{
	/// <summary>
	/// A filter made in the filter dialog's constructors (levels of conditions on the module's constraints)
	/// becomes the WHERE tree of a business collection's dynamic SQL, and the filter manager saves it and
	/// reads it back.
	/// </summary>
	[Collection("Designer")]
	public class FilterTests
	{
		readonly DesignerFixture designer;

		public FilterTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		internal static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>The statement the collection reads its rows with.</summary>
		internal static string Sql(BasicCollection collection)
		{
			CommandType type;
			SqlParameter[] pars;
			EnumProcedureType real;
			return collection.DynamicSql.SqlProcedure.ToSql(EnumProcedureType.ALL, out type, out pars, out real, 0);
		}

		internal static LanguageCollection Languages(DesignerFixture designer, Filter filter)
		{
			LanguageCollection languages = new LanguageCollection(designer.Core, "LanguageCollection");
			filter.ApplyFilter(languages, designer.Core);
			return languages;
		}

		/// <summary>A row of the simple constructor's grid: the field picked, then the operator and the value.</summary>
		static void FillRow(FilterConditionRow row, string constraint, EnumSearchOperator? op, object value)
		{
			row.Constraints.SelectedItem = row.Constraints.Items.Cast<Constraint>().Single(c => c.ConstraintName == constraint);
			if (op != null)
				row.SearchOperators.SelectedItem = op.Value;
			row.ValueComponent.Control.Value = value;
		}

		/// <summary>A condition on one of the module's constraints, as the advanced constructor drops it into a level.</summary>
		static SelectCondition Condition(Dictionary<string, Constraint> constraints, string name, EnumSearchOperator op, object value)
		{
			SelectCondition condition = new SelectCondition();
			condition.Constraint = constraints[name];
			condition.SearchOperator = op;
			condition.Value = value;
			return condition;
		}

		static FilterLevel Level(EnumLogicalOperator op, params SelectCondition[] conditions)
		{
			FilterLevel level = new FilterLevel();
			level.LogicalOperator = op;
			foreach (SelectCondition condition in conditions)
				level.SelectConditions.Add(condition);
			return level;
		}

		/// <summary>name LIKE xyz OR NOT (name LIKE xyz AND default AND id &gt;= 1): true for every language.</summary>
		Filter NestedFilter()
		{
			Dictionary<string, Constraint> constraints = designer.FilterManager.GetConstraints(DesignerFixture.ModuleID).ToDictionary(c => c.ConstraintName);
			Filter filter = new Filter();
			filter.Name = "Nested";
			filter.ModuleID = DesignerFixture.ModuleID;
			filter.AccountID = designer.Core.UserSession.IDAccount;
			FilterLevel root = Level(EnumLogicalOperator.OR, Condition(constraints, "Name", EnumSearchOperator.LIKE, "xyz"));
			root.ChildLevels.Add(Level(EnumLogicalOperator.NAND,
				Condition(constraints, "Name", EnumSearchOperator.LIKE, "xyz"),
				Condition(constraints, "IsDefault", EnumSearchOperator.ISEQUAL, true),
				Condition(constraints, "IDLanguage", EnumSearchOperator.HIGHEREQUAL, 1)));
			filter.Levels.Add(root);
			return filter;
		}

		[Fact]
		public void SimpleConstructorRowsBecomeTheCollectionsWhereClause()
		{
			Filter filter = new Filter();
			using (Form form = new Form())
			{
				SimpleFilterConstructor constructor = new SimpleFilterConstructor(designer.Infrastructure, DesignerFixture.ModuleID, filter);
				form.Controls.Add(constructor);
				FilterConditionGrid grid = Find<FilterConditionGrid>(constructor, "fcgConditions");

				// the module's constraints are offered, one empty row waits for a field
				Assert.Equal(new[] { "Name", "IDLanguage", "IsDefault" }, grid.Rows[0].Constraints.Items.Cast<Constraint>().Select(c => c.ConstraintName));
				Assert.Single(grid.Rows);

				FillRow(grid.Rows[0], "Name", null, "tina");
				// picking a field made the condition (text fields start with LIKE) and a new empty row
				Assert.Equal(2, grid.Rows.Count);
				FillRow(grid.Rows[1], "IDLanguage", EnumSearchOperator.HIGHEREQUAL, 1000);
				Find<ImageComboBox>(constructor, "cbRootLevel").SelectedItem = EnumLogicalOperator.OR;
			}

			FilterLevel level = filter.Levels.Single();
			Assert.Equal(EnumLogicalOperator.OR, level.LogicalOperator);
			Assert.Equal(new[] { EnumSearchOperator.LIKE, EnumSearchOperator.HIGHEREQUAL }, level.SelectConditions.Select(c => c.SearchOperator).ToArray());

			LanguageCollection languages = Languages(designer, filter);
			Assert.Contains(" AND (((L.[strName] LIKE '%tina%') OR (L.[intIDLanguage] >= 1000)))", Sql(languages));
			Assert.Equal("Čeština", languages.Cast<Language>().Single().Name);
		}

		[Fact]
		public void TheConditionSettingsShowOneEditorPerKindAndEachConditionKeepsItsValue()
		{
			Dictionary<string, Constraint> constraints = designer.FilterManager.GetConstraints(DesignerFixture.ModuleID).ToDictionary(c => c.ConstraintName);
			SelectCondition name = Condition(constraints, "Name", EnumSearchOperator.LIKE, "tina");
			SelectCondition otherName = Condition(constraints, "Name", EnumSearchOperator.LIKE, "glish");
			SelectCondition id = Condition(constraints, "IDLanguage", EnumSearchOperator.HIGHEREQUAL, 1000);
			using (Form form = new Form())
			{
				ConditionSettingsControl settings = new ConditionSettingsControl(designer.Infrastructure);
				form.Controls.Add(settings);
				Panel editors = Find<Panel>(settings, "pnlValueContainer");

				// the advanced constructor's settings panel, as its blocks are clicked one after another
				for (int i = 0; i < 3; i++)
				{
					settings.SelectCondition = name;
					settings.SelectCondition = id;
					settings.SelectCondition = otherName;
				}

				Assert.Equal(2, editors.Controls.Count);
				Assert.Equal("tina", name.Value);
				Assert.Equal(1000, Convert.ToInt32(id.Value));
				Assert.Equal("glish", otherName.Value);
			}
		}

		[Fact]
		public void ChildLevelsNestInTheirParentsGroupAndNegatedLevelsUnderNot()
		{
			Filter filter = NestedFilter();

			LanguageCollection languages = Languages(designer, filter);

			Assert.Contains(" AND (((L.[strName] LIKE '%xyz%') OR ( NOT ((L.[strName] LIKE '%xyz%') AND (L.[bitIsDefault] = 1) AND (L.[intIDLanguage] >= 1)))))", Sql(languages));
			Assert.Equal(new[] { "Čeština", "English" }, languages.Cast<Language>().Select(l => l.Name).OrderBy(n => n).ToArray());
		}

		[Fact]
		public void SavedFilterIsReadBackWithItsLevelTreeAndTypedValues()
		{
			Filter filter = NestedFilter();
			designer.FilterManager.SaveFilter(filter);

			Filter read = designer.FilterManager.GetFilter(filter.ID);

			Assert.Equal("Nested", read.Name);
			Assert.Equal(DesignerFixture.ModuleID, read.ModuleID);
			FilterLevel root = read.Levels.Single();
			Assert.Equal(EnumLogicalOperator.OR, root.LogicalOperator);
			FilterLevel child = root.ChildLevels.Single();
			Assert.Equal(EnumLogicalOperator.NAND, child.LogicalOperator);
			Assert.Equal(new object[] { "xyz", true, 1 }, child.SelectConditions.Select(c => c.Value).ToArray());
			Assert.Equal(new[] { 9001, 9003, 9002 }, child.SelectConditions.Select(c => c.Constraint.ID).ToArray());
			Assert.Equal(EnumSearchOperator.HIGHEREQUAL, child.SelectConditions[2].SearchOperator);
			Assert.Equal(Sql(Languages(designer, filter)), Sql(Languages(designer, read)));
			// a filter saved without the fast flag is one of the module's filters, not a fast filter
			Assert.Contains(designer.FilterManager.GetFilters(DesignerFixture.ModuleID), f => f.ID == filter.ID);
			Assert.DoesNotContain(designer.FilterManager.GetFastFilters(DesignerFixture.ModuleID), f => f.ID == filter.ID);

			// saving again rewrites the tree
			read.Levels[0].ChildLevels.Clear();
			designer.FilterManager.SaveFilter(read);
			Assert.Empty(designer.FilterManager.GetFilter(filter.ID).Levels.Single().ChildLevels);
		}
	}
}
