/*
 * Exercises the cache manager on its own, without a database: memory items, disk items, items
 * stored as a data stream plus an index stream, eviction when memory is full, and removal by
 * object type. Each test instance gets a unique temporary directory from its constructor, used as
 * the disk cache root and deleted with its contents in Dispose. RowList is the stream item of the
 * disk stream test: it writes itself in SaveToCache and has constructors matching the whole and
 * paged Get calls, which pass the type and, for a page, a start index and count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.Misc.Cache;
using Xunit;

namespace InShop.Tests.Config
{
	public class CacheManagerTests : IDisposable
	{
		/// <summary>
		/// The GUID in N form gives every test instance its own directory, so file counts are not
		/// affected by other tests or runs.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "cachetest_" + Guid.NewGuid().ToString("N"));

		public CacheManagerTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A list stored like the business layer's DataList: rows in a data stream, one 4-byte
		/// offset per row in the index stream.
		/// </summary>
		public class RowList : IDiscCacheItem
		{
			public List<string> Rows = new List<string>();

			public RowList() { }

			public RowList(Stream stream)
			{
				// Whole-list form: the row count comes first, then every row as a length-prefixed
				// string.
				BinaryReader rd = new BinaryReader(stream);
				int count = rd.ReadInt32();
				for (int i = 0; i < count; i++) Rows.Add(rd.ReadString());
			}

			public RowList(Stream stream, Stream indexStream, int fromIndex, int itemsCount)
			{
				BinaryReader rd = new BinaryReader(stream);
				// Reading the count moves past the header before the stream is repositioned.
				int count = rd.ReadInt32();
				// Each row has a 4-byte offset, so row 4 of 10 has its offset at position 16 in
				// the index.
				indexStream.Position = fromIndex * 4;
				// The stored offset is absolute within the data stream, header included, so the
				// reader jumps straight to the first requested row.
				stream.Position = new BinaryReader(indexStream).ReadInt32();
				// Stops at the end of the list: fromIndex 8 with count 3 on 10 rows reads row8 and
				// row9, and a start past the end reads nothing.
				for (int i = fromIndex; i < Math.Min(fromIndex + itemsCount, count); i++) Rows.Add(rd.ReadString());
			}

			public void SaveToCache(Stream stream, Stream indexStream)
			{
				BinaryWriter wr = new BinaryWriter(stream);
				BinaryWriter iwr = new BinaryWriter(indexStream);
				// The count is written first, so the first row's offset is 4.
				wr.Write(Rows.Count);
				foreach (string row in Rows)
				{
					// Flushing before reading Position makes the recorded offset the exact start
					// of the row about to be written.
					wr.Flush();
					// Offsets are written as 4-byte ints, the width the paging constructor's
					// fromIndex * 4 assumes.
					iwr.Write((int)stream.Position);
					wr.Write(row);
				}
				wr.Flush();
				iwr.Flush();
			}

			public object CreateEmptyCopy(DateTime dateInserted) { return new RowList(); }

			/// <summary>
			/// Reports memory storage allowed only for an empty list; the 10-row list of the stream
			/// test does not qualify.
			/// </summary>
			public bool SaveToMemoryAllowed() { return Rows.Count == 0; }
		}

		/// <summary>
		/// Object type key in the form "$$__" + uppercased full type name + "_&amp;_", the same
		/// form built for StringBuilder further down.
		/// </summary>
		private const string TYPE = "$$__QUARETIX.INSHOP.BUSINESSLAYER.PRODUCT_&_";

		[Fact]
		public void MemoryItem_AddGetExpireRemove()
		{
			CacheManager cache = new CacheManager();
			object data = new object();

			// The numbers after the key are part of the lookup: the same key with 6 instead of 5
			// in the first position misses.
			Assert.True(cache.Add(TYPE, "12", data, 5, 1, 0, 0, 0, 3, DateTime.Now.AddMinutes(20)));
			Assert.Same(data, cache.Get(TYPE, "12", 5, 1, 0, 0, 0));
			Assert.Null(cache.Get(TYPE, "12", 6, 1, 0, 0, 0));

			Assert.True(cache.Remove(TYPE, "12", 5, 1, 0, 0, 0));
			Assert.Null(cache.Get(TYPE, "12", 5, 1, 0, 0, 0));

			// Its validity has already ended, so the item is never returned.
			cache.Add(TYPE, "13", data, 0, 0, 0, 0, 0, 3, DateTime.Now.AddSeconds(-1));
			Assert.Null(cache.Get(TYPE, "13", 0, 0, 0, 0, 0));

			cache.Enabled = false;
			// While disabled, Add returns false.
			Assert.False(cache.Add(TYPE, "14", data, 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20)));
			Assert.Null(cache.Get(TYPE, "12", 5, 1, 0, 0, 0));
		}

		[Fact]
		public void DiskItem_IsWrittenToFile_ReadBack_AndItsFileDeletedOnRemove()
		{
			CacheManager cache = new CacheManager(dir);

			Assert.True(cache.Add("$$__CACHEDTEMPLATE_&_", "7", "<b>obsah</b>", 1, 1, 0, 0, 0, 4, DateTime.Now.AddMinutes(20), CacheType.Disk));
			// A disk item is stored as exactly one file under the cache directory.
			Assert.Single(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			Assert.Equal("<b>obsah</b>", cache.Get("$$__CACHEDTEMPLATE_&_", "7", 1, 1, 0, 0, 0));

			// Removing a disk item deletes its file as well as the entry.
			Assert.True(cache.Remove("$$__CACHEDTEMPLATE_&_", "7", 1, 1, 0, 0, 0, 1000));
			Assert.Empty(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			Assert.Null(cache.Get("$$__CACHEDTEMPLATE_&_", "7", 1, 1, 0, 0, 0));

			// An expired disk item is not returned, and after that Get no file of it is left.
			cache.Add("$$__CACHEDTEMPLATE_&_", "8", "x", 0, 0, 0, 0, 0, 4, DateTime.Now.AddSeconds(-1), CacheType.Disk);
			Assert.Null(cache.Get("$$__CACHEDTEMPLATE_&_", "8", 0, 0, 0, 0, 0));
			Assert.Empty(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
		}

		[Fact]
		public void StreamItem_OnDisk_IsReadWholeOrOnePageThroughItsIndex()
		{
			CacheManager cache = new CacheManager(dir);
			RowList list = new RowList();
			for (int i = 0; i < 10; i++) list.Rows.Add("row" + i);

			Assert.True(cache.Add("$$__rowlist__", "h", list, 1, 0, 0, 0, 0, 2, 24, CacheType.DiskStream, true));
			// A stream item takes two files, one for the data stream and one for the index.
			Assert.Equal(2, Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Length);

			RowList all = (RowList)cache.Get("$$__rowlist__", "h", 1, 0, 0, 0, 0, typeof(RowList));
			// Each Get builds a new object from the files, never the instance that was added.
			Assert.NotSame(list, all);
			Assert.Equal(list.Rows, all.Rows);

			// Page starting at index 4 with 3 items, read through the index offsets.
			RowList page = (RowList)cache.Get("$$__rowlist__", "h", 1, 0, 0, 0, 0, typeof(RowList), 4, 3);
			Assert.Equal(new[] { "row4", "row5", "row6" }, page.Rows);

			// Asking for a type other than the stored one gives null.
			Assert.Null(cache.Get("$$__rowlist__", "h", 1, 0, 0, 0, 0, typeof(string)));
		}

		[Fact]
		public void FullMemory_DropsExpiredThenLowestScore_KeepingUsedAndHighPriorityItems()
		{
			CacheManager cache = new CacheManager();
			// Capacity of 4 items, so the fifth Add below is over the limit.
			cache.MaxCacheCapacity = 4;
			cache.RemoveFactorMemory = 50;
			DateTime valid = DateTime.Now.AddMinutes(20);

			// The same priority 3 as "plain"; the only difference between the two is the three
			// reads below.
			cache.Add(TYPE, "used", 1, 0, 0, 0, 0, 0, 3, valid);
			cache.Add(TYPE, "important", 2, 0, 0, 0, 0, 0, 1, valid);
			cache.Add(TYPE, "plain", 3, 0, 0, 0, 0, 0, 3, valid);
			cache.Add(TYPE, "expired", 4, 0, 0, 0, 0, 0, 1, DateTime.Now.AddSeconds(-1));
			cache.Get(TYPE, "used", 0, 0, 0, 0, 0);
			cache.Get(TYPE, "used", 0, 0, 0, 0, 0);
			cache.Get(TYPE, "used", 0, 0, 0, 0, 0);

			// fifth item: over capacity, the expired one goes, then 2 more of the lowest score
			cache.Add(TYPE, "newest", 5, 0, 0, 0, 0, 0, 3, valid);

			Assert.Equal(1, cache.Get(TYPE, "used", 0, 0, 0, 0, 0));
			// The item added with priority 1 instead of 3 survives the eviction.
			Assert.Equal(2, cache.Get(TYPE, "important", 0, 0, 0, 0, 0));
			Assert.Null(cache.Get(TYPE, "plain", 0, 0, 0, 0, 0));
			Assert.Null(cache.Get(TYPE, "newest", 0, 0, 0, 0, 0));
		}

		[Fact]
		public void RemoveAllByObjectType_RemovesOnlyThatTypeInAnyCase_AndClearCacheRenewsCreationTime()
		{
			CacheManager cache = new CacheManager();
			DateTime valid = DateTime.Now.AddMinutes(20);
			// Builds the key RemoveAllByObjectType is expected to match for StringBuilder, in the
			// same form as TYPE.
			string objectType = string.Format("$$__{0}_&_", typeof(System.Text.StringBuilder).ToString().ToUpper());
			cache.Add(objectType, "1", "a", 0, 0, 0, 0, 0, 3, valid);
			cache.Add(objectType, "2", "b", 7, 0, 0, 0, 0, 3, valid);
			// Stored with a lowercase key but removed below through the uppercase name, so removal
			// by type ignores case.
			cache.Add("$$__quaretix.inshop.businesslayer.productcollection__", "h", "c", 0, 0, 0, 0, 0, 3, valid);
			cache.Add(TYPE, "3", "d", 0, 0, 0, 0, 0, 3, valid);

			cache.RemoveAllByObjectType(typeof(System.Text.StringBuilder));
			Assert.Null(cache.Get(objectType, "1", 0, 0, 0, 0, 0));
			Assert.Null(cache.Get(objectType, "2", 7, 0, 0, 0, 0));

			cache.RemoveAllByObjectTypes(new[] { "$$__QUARETIX.INSHOP.BUSINESSLAYER.PRODUCTCOLLECTION__" });
			Assert.Null(cache.Get("$$__quaretix.inshop.businesslayer.productcollection__", "h", 0, 0, 0, 0, 0));
			// An entry of another type is left in place.
			Assert.Equal("d", cache.Get(TYPE, "3", 0, 0, 0, 0, 0));

			DateTime before = cache.CacheCretedOn;
			// The pause lets the clock move, so the new creation time can be compared as strictly
			// later.
			System.Threading.Thread.Sleep(20);
			cache.ClearCache();
			Assert.True(cache.CacheCretedOn > before);
			// ClearCache also drops entries that survived the removals above.
			Assert.Null(cache.Get(TYPE, "3", 0, 0, 0, 0, 0));
		}
	}
}
