/*
 * Tests two parts of the micro core: the password hash and the disk cache's round trip of DataList
 * and ObjectAttributesList objects. Each DataListCacheTests instance gets its own CacheManager on
 * a fresh temp folder, which Dispose closes and removes, so tests never share cached entries.
 * ProductList builds the list most tests store, with a null row and a DBNull value as edge cases.
 * Value reads a cell through ColumnMapping, the way callers find a column by name.
 */
using System;
using System.IO;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Cache;
using Xunit;

namespace InShop.Tests.MicroCore
{
	public class CreateHashTests
	{
		// Account passwords are stored as Base64 of the MD5 of the UTF-16LE text.
		[Fact]
		public void HashesPasswordAsBase64Md5OfUnicodeText()
		{
			string hash = null;
			// The state is returned and the hash comes back through ref; hash starts as null, so a
			// non-null result shows it was written.
			RESULT_STATE result = MicroCoreModule.CreateHash("secret", ref hash);

			Assert.Equal(RESULT_STATE.FINISHED, result);
			Assert.Equal("CUM+GFM4UnC1FRFXHjXuyg==", hash);
		}
	}

	/// <summary>
	/// A collection's DataList (rows of values, column names mapped to their index) stored in the
	/// cache the way the business layer stores it and read back.
	/// </summary>
	public class DataListCacheTests : IDisposable
	{
		/// <summary>
		/// A unique folder per test instance; xUnit creates a new instance for every test.
		/// </summary>
		private readonly string _Dir = Path.Combine(Path.GetTempPath(), "mc_tests_" + Guid.NewGuid().ToString("N"));
		private readonly CacheManager _Cache;

		public DataListCacheTests()
		{
			Directory.CreateDirectory(_Dir);
			_Cache = new CacheManager(_Dir);
		}

		public void Dispose()
		{
			_Cache.Dispose();
			// The cache is disposed before its folder is deleted; any delete error is swallowed,
			// so cleanup never fails a test.
			try { Directory.Delete(_Dir, true); } catch { }
		}

		private static BaseData Row(params object[] values)
		{
			// Sized to the value count, then filled in argument order, so position i in Data is
			// column i.
			BaseData row = new BaseData(values.Length);
			row.Data.AddRange(values);
			return row;
		}

		private static object Value(DataList list, int row, string column)
		{
			BaseData data = (BaseData)list[row];
			// Looks up the column's index in ColumnMapping, then reads that position from the
			// row's Data.
			return data.Data[(int)list.ColumnMapping[column]];
		}

		private static DataList ProductList()
		{
			DataList list = new DataList();
			list.ColumnMapping.Add("idproduct", 0);
			list.ColumnMapping.Add("name", 1);
			list.ColumnMapping.Add("price", 2);
			list.ColumnMapping.Add("addedon", 3);
			// A fifth, hidden column that StreamCachedListReadsBackRowsByColumnName expects to be
			// dropped on the way back.
			list.ColumnMapping.Add("CONSTRAINT_HIDDEN", 4);
			list.Add(Row(7, "Chair", 12.5m, new DateTime(2020, 5, 1, 10, 30, 0), false));
			// A null row in the middle, expected back as null at index 1.
			list.Add(null);
			list.Add(Row(9, DBNull.Value, 3.25m, new DateTime(2021, 1, 2), true));
			list.UsedQuery = "sp_read_products";
			list.MaxLevel = 3;
			list.ReadAll = true;
			return list;
		}

		[Fact]
		public void StreamCachedListReadsBackRowsByColumnName()
		{
			// DiskStream stores the list as a stream; the Get below uses the same key, query name
			// and leading numbers as Add.
			Assert.True(_Cache.Add("$$__products__", "q1", ProductList(), 1, 0, 0, 0, 0, 3, 24, CacheType.DiskStream));

			DataList read = (DataList)_Cache.Get("$$__products__", "q1", 1, 0, 0, 0, 0);

			Assert.Equal(3, read.Count);
			Assert.Equal(7, Value(read, 0, "idproduct"));
			Assert.Equal("Chair", Value(read, 0, "name"));
			Assert.Equal(12.5m, Value(read, 0, "price"));
			Assert.Equal(new DateTime(2020, 5, 1, 10, 30, 0), Value(read, 0, "addedon"));
			Assert.Null(read[1]);
			Assert.Equal(DBNull.Value, Value(read, 2, "name"));
			// The hidden column's mapping does not survive the round trip, while UsedQuery,
			// MaxLevel and ReadAll do.
			Assert.False(read.ColumnMapping.ContainsKey("CONSTRAINT_HIDDEN"));
			Assert.True(read.ReadAll);
			Assert.Equal(3, read.MaxLevel);
			Assert.Equal("sp_read_products", read.UsedQuery);
		}

		[Fact]
		public void StreamCachedListReadsOnlyTheRequestedRange()
		{
			_Cache.Add("$$__products__", "q2", ProductList(), 1, 0, 0, 0, 0, 3, 24, CacheType.DiskStream);

			// Reading a range keeps the list at its full length of 3; rows outside the range come
			// back null and row 2 is filled.
			DataList read = (DataList)_Cache.Get("$$__products__", "q2", 1, 0, 0, 0, 0, null, 2, 1);

			Assert.Equal(3, read.Count);
			Assert.Null(read[0]);
			Assert.Equal(9, Value(read, 2, "idproduct"));
		}

		[Fact]
		public void SerializedListReadsBackRowsByColumnName()
		{
			DataList list = ProductList();
			// The null row is removed before the serialized Disk add, which leaves two rows.
			list.RemoveAt(1);
			Assert.True(_Cache.Add("$$__products__", "q3", list, 1, 0, 0, 0, 0, 3, 24, CacheType.Disk));

			DataList read = (DataList)_Cache.Get("$$__products__", "q3", 1, 0, 0, 0, 0);

			Assert.Equal(2, read.Count);
			Assert.Equal("Chair", Value(read, 0, "name"));
			Assert.Equal(9, Value(read, 1, "idproduct"));
			Assert.Equal(DBNull.Value, Value(read, 1, "name"));
		}

		[Fact]
		public void StreamCachedListReadsAPagePastTheLastRowAsEmpty()
		{
			_Cache.Add("$$__products__", "q4", ProductList(), 1, 0, 0, 0, 0, 3, 24, CacheType.DiskStream);

			// A range starting far past the last row still yields a list, not null, of full length
			// with every row null.
			DataList read = (DataList)_Cache.Get("$$__products__", "q4", 1, 0, 0, 0, 0, null, 20, 20);

			Assert.NotNull(read);
			Assert.Equal(3, read.Count);
			Assert.Null(read[0]);
			Assert.Null(read[2]);
		}

		[Fact]
		public void StreamCachedAttributesListReadsAPagePastTheLastItemAsEmpty()
		{
			ObjectAttributesList list = new ObjectAttributesList();
			list.Add(new ObjectAttributes(new BaseAttributes()));
			list.Add(new ObjectAttributes(new BaseAttributes()));
			Assert.True(_Cache.Add("$$__products__-attrs", "q5", list, 1, 0, 0, 0, 0, 3, 24, CacheType.DiskStream));

			// The type argument tells the cache to read an attributes list; with a range past both
			// items, both slots come back null.
			ObjectAttributesList read = (ObjectAttributesList)_Cache.Get("$$__products__-attrs", "q5", 1, 0, 0, 0, 0,
				typeof(ObjectAttributesList), 20, 20);

			Assert.NotNull(read);
			Assert.Equal(2, read.Count);
			Assert.Null(read[0]);
			Assert.Null(read[1]);
		}
	}
}
