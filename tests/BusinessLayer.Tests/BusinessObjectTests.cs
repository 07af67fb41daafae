/*
 * Tests business objects on a core from CoreFixture: the save state an object reports after being
 * restored from cached attributes, filled from exchange XML or newly created. It also covers the
 * event listener's limit on registered objects, how an enhanced collection marks its selected
 * record, and the SQL fragment a delivery-time setting produces. Each class builds its core in a
 * field initialiser, and xUnit creates a new class instance per test, so every test gets a fresh
 * core.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.EventListener;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;
using Xunit;

namespace InShop.Tests.BusinessLayer
{
	/// <summary>
	/// Change tracking of business objects restored from cached attributes, filled from exchange
	/// XML and created new.
	/// </summary>
	public class ChangeStateTests
	{
		private readonly BusinessCore _Core = CoreFixture.NewCore();

		private Inlevels Cached()
		{
			InLevelsAttributes a = new InLevelsAttributes();
			a.Hidden = false;
			// Building the object from ObjectAttributes makes it a restored object that starts
			// UNCHANGED, unlike the VatRate objects, which start INSERTED.
			return new Inlevels(_Core, new ObjectAttributes(a));
		}

		[Fact]
		public void OnlyARealChangeMarksAnObjectUpdated()
		{
			Inlevels link = Cached();
			Assert.Equal(EnumSaveState.UNCHANGED, link.GetTotalSaveState());

			link.Hidden = false;
			// Assigning the value the property already holds does not count as a change.
			Assert.Equal(EnumSaveState.UNCHANGED, link.GetTotalSaveState());

			link.Hidden = true;
			Assert.Equal(EnumSaveState.UPDATED, link.GetTotalSaveState());
		}

		[Fact]
		public void NewObjectStaysInsertedWhenChanged()
		{
			CountryVATRate rate = CoreFixture.VatRate(_Core, 1, 21);
			Assert.Equal(EnumSaveState.INSERTED, rate.GetTotalSaveState());

			rate.Rate = 15;
			// Editing a new object leaves it INSERTED; it does not move to UPDATED.
			Assert.Equal(EnumSaveState.INSERTED, rate.GetTotalSaveState());
		}

		[Fact]
		public void ExchangeXmlFillsTheProperties()
		{
			Inlevels link = Cached();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Inlevels><Hidden>true</Hidden><SaleForbidden>true</SaleForbidden></Inlevels>");

			link.LoadFromXml(doc.DocumentElement, null);

			Assert.True(link.Hidden);
			Assert.True(link.SaleForbidden);
			Assert.Equal(EnumSaveState.UPDATED, link.GetTotalSaveState());
		}

		[Fact]
		public void ExchangeXmlWithAnUnknownPropertyIsRefused()
		{
			Inlevels link = Cached();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Inlevels><NoSuchProperty>1</NoSuchProperty></Inlevels>");

			// The unknown element makes LoadFromXml throw. Because the document holds nothing
			// else, no property was touched and the object stays UNCHANGED.
			Assert.ThrowsAny<Exception>(() => link.LoadFromXml(doc.DocumentElement, null));
			Assert.Equal(EnumSaveState.UNCHANGED, link.GetTotalSaveState());
		}
	}

	public class EventListenerTests
	{
		private readonly BusinessCore _Core = CoreFixture.NewCore();

		[Fact]
		public void RegisteredObjectsAreCapped()
		{
			_Core.EventListenerEnabled = true;
			EventListener listener = _Core.EventListener;

			CountryVATRate first = CoreFixture.VatRate(_Core, 1, 21);
			listener.RegisterObject(first);
			// After the first object, registered twice, and 100 more, the next registration throws
			// EMaxRegCountOverStep. UnRegisterAll empties the listener, so registering works again
			// afterwards.
			listener.RegisterObject(first);
			for (int i = 0; i < 100; i++)
				listener.RegisterObject(CoreFixture.VatRate(_Core, 1, 21));

			Assert.Throws<EMaxRegCountOverStep>(() => listener.RegisterObject(CoreFixture.VatRate(_Core, 1, 21)));

			listener.UnRegisterAll();
			listener.RegisterObject(first);
		}
	}

	/// <summary>
	/// The selected record of a collection bound to a repeater, found by the value of its item.
	/// </summary>
	public class SelectedRecordTests
	{
		static bool[] Marks(IInShopCollection items)
		{
			var marks = new List<bool>();
			// First and Next return false once no record is left, and CurrentRecIsSelected is read
			// for the record they moved to.
			for (bool more = items.First(); more; more = items.Next())
				marks.Add(((IIsSelectedInColl)items).CurrentRecIsSelected);
			return marks.ToArray();
		}

		[Fact]
		public void TheRecordWhoseValueEqualsTheSelectedValueIsSelected()
		{
			var ids = new EnhInshopCollection(new object[] {
				new BasicInshopItem(1), new BasicInshopItem(2) });
			// The selected value 2 equals the value of the second item, so only that record is
			// marked.
			ids.SelectedValue = 2;
			Assert.Equal(new[] { false, true }, Marks(ids));

			var codes = new EnhInshopCollection<string>(new List<BasicInshopItem<string>> {
				new BasicInshopItem<string>("1"), new BasicInshopItem<string>("3") });
			// The selected item is a separate instance holding "3", so the generic collection
			// matches by value, not by reference.
			codes.SelectedGValue = new BasicInshopItem<string>("3");
			Assert.Equal(new[] { false, true }, Marks(codes));
		}
	}

	/// <summary>
	/// The delivery time the shop's product lists read through the settings' SQL expression.
	/// </summary>
	public class DeliveryTimeTests
	{
		// NOTINSTORE: a product in store gets the time set for products in store, the others their own.
		[Fact]
		public void ProductInStoreGetsTheTimeSetForProductsInStore()
		{
			DeliveryTimeSetting setting = new DeliveryTimeSetting(CoreFixture.NewCore(), false);
			setting.Mode = DeliveryTimeSetting.DeliveryTimeUsage.NOTINSTORE;
			setting.ValueForInStore = 2;
			setting.ValueForNotInStore = 9;
			// With in-store value 2, the CASE expression yields 2 when bitNotInStore is null or 0.
			// Otherwise it falls back to the product base's numDeliveryTime.
			Assert.Contains("WHEN IsNull(Product.bitNotInStore,0) = 0 then 2 \n ELSE  ProductBase.numDeliveryTime", setting.getFieldSQL());
		}
	}
}
