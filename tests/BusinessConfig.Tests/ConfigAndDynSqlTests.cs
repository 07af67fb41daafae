/*
 * Loads the business-layer configuration from the "config" folder beside the test binaries and
 * checks what it parses and the SQL that DynSql builds from it. LoadConfig creates a new
 * BusinessLayerConfig for every test, so no test shares configuration state with another. The
 * DynSql tests add a filter value, and sometimes an ordering, under the filter root of
 * "ProductCollection". They then read SqlProcedure to find the matching query and render it with
 * ToSql. Depending on the filter, the result is either generated paged text SQL or the name of a
 * declared stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Xunit;

namespace InShop.Tests.BusinessConfig
{
	/// <summary>
	/// The business core loads the four config XMLs from its config folder; collections build
	/// their SQL through DynSql over that config.
	/// </summary>
	public class ConfigAndDynSqlTests
	{
		static BusinessLayerConfig LoadConfig()
		{
			// The folder is resolved from the AppDomain base directory, so the config XMLs must
			// sit in the test output. Lookups below use different letter case for the same names
			// ("price"/"Price", "productlist"/"ProductList"), and the assertions rely on both
			// finding the item.
			return new BusinessLayerConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config"));
		}

		[Fact]
		public void LoadsObjectsCollectionsAndQueriesFromFolder()
		{
			BusinessLayerConfig cfg = LoadConfig();

			Assert.Equal("float", cfg.GetConstraint("price").ConstraintType);

			BusinessObjectConfig product = (BusinessObjectConfig)cfg.BusinessObjects["PRODUCT"];
			Assert.Equal("fltPrice", product.FindColumn("Price").Name);
			Assert.Equal("intIDProduct", product.GetIdentityName());
			Assert.Equal("sp_read_Product", product.FindProcedureByType("loadbyid").SqlName);

			BusinessCollectionConfig products = (BusinessCollectionConfig)cfg.Collections["PRODUCTCOLLECTION"];
			// Assert.Same checks that the collection's item config is the very object registered
			// under "PRODUCT", not an equal copy.
			Assert.Same(product, products.SubItemConfig);
			Assert.Equal("P", products.GetSqlQuery("productlist").MappedTables[0].Prefix);

			// The first declared query of the collection is expected to be the stored procedure,
			// and its bind operator to hold exactly one condition; Single throws on none or
			// several.
			StoreProcedureConfig byLevel = (StoreProcedureConfig)products.GetQuery(products.SqlQueries[0]);
			WhereConstraint levelCond = (WhereConstraint)byLevel.BindOperator.ChildItems.Single();
			Assert.Equal("IDLevel", levelCond.Constraint);
			Assert.Equal("@intIDLevel", levelCond.SqlExpression);

			DynSqlConfig list = (DynSqlConfig)cfg.GetSqlQuery("ProductList");
			Assert.Equal("Product", list.FindTable("p").ObjectType);
			// The constraint's SQL expression carries the "P" prefix that the query maps to the
			// table, so generated filters come out as P.fltPrice.
			Assert.Equal("P.fltPrice", list.AvalaibleWhereConstraints.Single(c => c.Constraint == "Price").SqlExpression);
		}

		[Fact]
		public void BuildsPagedSqlWithFilterOrderingAndFields()
		{
			BusinessLayerConfig cfg = LoadConfig();
			// The first number, 5, is the value the stored-procedure test below finds in
			// @intSessionAccountID; the other two arguments are not checked by these tests.
			DynSql dyn = new DynSql(cfg, "ProductCollection", 5, 0, 1);
			WhereFilterValue price = dyn.FilterRoot.AddFilterValue(cfg.GetConstraint("Price"));
			price.CompareOperator = EnumCompareOperator.HIGHEREQUAL;
			price.Value = 100;
			Ordering byName = new Ordering(cfg.GetConstraint("Name"));
			byName.IsDesc = true;
			dyn.Ordering.Add(byName);

			SqlProcedure proc = dyn.SqlProcedure;
			Assert.Equal("ProductList", proc.QueryConfig.Name);

			CommandType type;
			SqlParameter[] pars;
			EnumProcedureType real;
			// 2 and 10 are the page index and page size, and false asks for full data. The
			// expected BETWEEN clause covers rows 2 * 10 + 1 = 21 through (2 + 1) * 10 = 30 of the
			// ordered result.
			string sql = proc.ToSql(EnumProcedureType.PAGE, false, out type, out pars, 2, 10, out real, 0);

			Assert.Equal(EnumProcedureType.PAGE, real);
			Assert.Equal(CommandType.Text, type);
			Assert.Contains("P.intIDProduct AS P_intIDProduct, P.strName AS P_strName, P.fltPrice AS P_fltPrice, P.txtDescription AS P_txtDescription", sql);
			// The descending Name ordering ends up inside ROW_NUMBER, so page boundaries follow
			// the requested order.
			Assert.Contains("ROW_NUMBER() OVER(\n ORDER BY P.strName DESC)", sql);
			Assert.Contains("\n WHERE ((P.fltPrice >= 100)))", sql);
			Assert.Contains("RowNum BETWEEN 2 * 10 + 1 AND (2 + 1) * 10", sql);

			// Short data (tree and list views) leaves the ntext columns out.
			sql = proc.ToSql(EnumProcedureType.PAGE, true, out type, out pars, 2, 10, out real, 0);
			Assert.DoesNotContain("txtDescription", sql);
		}

		[Fact]
		public void NotEqualToEmptyValueBecomesIsNotNull()
		{
			BusinessLayerConfig cfg = LoadConfig();
			DynSql dyn = new DynSql(cfg, "ProductCollection", 5, 0, 1);
			WhereFilterValue price = dyn.FilterRoot.AddFilterValue(cfg.GetConstraint("Price"));
			price.CompareOperator = EnumCompareOperator.NONEQUAL;
			price.Value = null;

			CommandType type;
			SqlParameter[] pars;
			EnumProcedureType real;
			string sql = dyn.SqlProcedure.ToSql(EnumProcedureType.ALL, out type, out pars, out real, 0);

			// A NONEQUAL filter with a null value becomes an IS NOT NULL test instead of a
			// comparison with a value.
			Assert.Contains("(P.fltPrice IS NOT NULL )", sql);
		}

		[Fact]
		public void FilterMatchingBindOperatorSelectsStoredProcedure()
		{
			BusinessLayerConfig cfg = LoadConfig();
			DynSql dyn = new DynSql(cfg, "ProductCollection", 5, 0, 1);
			WhereFilterValue level = dyn.FilterRoot.AddFilterValue(cfg.GetConstraint("IDLevel"));
			level.CompareOperator = EnumCompareOperator.ISEQUAL;
			level.Value = 7;

			CommandType type;
			SqlParameter[] pars;
			EnumProcedureType real;
			string sql = dyn.SqlProcedure.ToSql(EnumProcedureType.ALL, out type, out pars, out real, 0);

			// An ISEQUAL filter on IDLevel matches the bind operator of the stored-procedure
			// query. ToSql then returns only the procedure name, switches the command type, and
			// passes the filter value and the session account as parameters.
			Assert.Equal("sp_read_ProductsByLevel", sql);
			Assert.Equal(CommandType.StoredProcedure, type);
			Assert.Equal(7, pars.Single(p => p.ParameterName == "@intIDLevel").Value);
			Assert.Equal(5, pars.Single(p => p.ParameterName == "@intSessionAccountID").Value);

			// A "<" on the same constraint is not what the procedure declares, and no other query offers it.
			level.CompareOperator = EnumCompareOperator.LESS;
			// SqlProcedure is worked out against the current filter each time it is read, so
			// changing the operator after the first call gives null when no query fits.
			Assert.Null(dyn.SqlProcedure);
		}
	}
}
