/*
 * Declares the connector's settings as typed properties, using the System.Configuration settings
 * attributes, and stores them through SqlSettingsProvider under the group named by
 * SettingsGroupName. Each property reads and writes the setting of the same name through the
 * indexer and casts the value to its declared type. When nothing is stored, the string in
 * DefaultSettingValue is converted to that type.
 */
using System;
using System.Xml.Serialization;
using System.Configuration;

using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.MoneyConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors.Money
{
	/// <summary>
	/// <inheritdoc cref="DataConnectorSettings"/>
	/// Trida spravuje nastaveni datoveho konektoru MoneyConnectorManager
	/// </summary>
	[SettingsProvider(typeof(SqlSettingsProvider)), SettingsGroupName(SettingsGroupName)]
	public class MoneyConnectorManagerSettings : DataConnectorSettings
	{
		/// <summary>
		/// Nazev skupiny (povinne)
		/// Nazev skupiny nesmi prekrocit 50 znaku!
		/// </summary>
		public const string SettingsGroupName = "Modules.EconomicsSystems.MoneyConnectorModule";

		#region Vlastni nastaveni

		[DefaultSettingValue("")]
		[UserScopedSetting]
		public string OrderDescription
		{
			// The indexer key has to match the property name exactly, because the settings system
			// finds a value by property name. If only one of the two is renamed, the lookup
			// breaks.
			get { return (string)this["OrderDescription"]; }
			set { this["OrderDescription"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("false")]
		public bool UseAccountingYear
		{
			get { return (bool)this["UseAccountingYear"]; }
			set { this["UseAccountingYear"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("false")]
		public bool UseAccountingYearFromMoney
		{
			get { return (bool)this["UseAccountingYearFromMoney"]; }
			set { this["UseAccountingYearFromMoney"] = value; }
		}
		
		[DefaultSettingValue("false")]
		[UserScopedSetting]
		public bool UsePriceWithVat
		{
			get { return (bool)this["UsePriceWithVat"]; }
			set { this["UsePriceWithVat"] = value; }
		}
		
		/// <summary>
		/// This property and AccountingYearTo declare no default value, unlike every other setting
		/// here.
		/// </summary>
		[UserScopedSetting]
		public DateTime AccountingYearFrom
		{
			get { return (DateTime)this["AccountingYearFrom"]; }
			set { this["AccountingYearFrom"] = value; }
		}

		[UserScopedSetting]
		public DateTime AccountingYearTo
		{
			get { return (DateTime)this["AccountingYearTo"]; }
			set { this["AccountingYearTo"] = value; }
		}

		[DefaultSettingValue("")]
		[UserScopedSetting]
		public string MoneyAppPath
		{
			get { return (string)this["MoneyAppPath"]; }
			set { this["MoneyAppPath"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("")]
		public string MoneyAgend
		{
			get { return (string)this["MoneyAgend"]; }
			set { this["MoneyAgend"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("")]
		public string Password
		{
			get { return (string)this["Password"]; }
			set { this["Password"] = value; }
		}

		//14.10.2010 pridana podpora Money S5
		[DefaultSettingValue("")]
		[UserScopedSetting]
		public string MoneyYear
		{
			get { return (string)this["MoneyYear"]; }
			set { this["MoneyYear"] = value; }
		}

		[DefaultSettingValue("false")]
		[UserScopedSetting]
		public bool SetDeliveryAddressInOrder
		{
			get { return (bool)this["SetDeliveryAddressInOrder"]; }
			set { this["SetDeliveryAddressInOrder"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("false")]
		public bool ProductParameterAsSelectable
		{
			get { return (bool)this["ProductParameterAsSelectable"]; }
			set { this["ProductParameterAsSelectable"] = value; }
		}

		/// <summary>
		/// The default "None" is converted to a LevelOrdering value by name, so that enum must keep
		/// a member with this name. The property is called LevelsOrdering, while its type is
		/// LevelOrdering.
		/// </summary>
		[DefaultSettingValue("None")]
		[UserScopedSetting]
		public LevelOrdering LevelsOrdering
		{
			get { return (LevelOrdering)this["LevelsOrdering"]; }
			set { this["LevelsOrdering"] = value; }
		}

		//27.3.2014 konfigurace zda se ma fakturovat doruci adresa
		[DefaultSettingValue("false")]
		[UserScopedSetting]
		public bool IsDeliveryAddressAsItem
		{
			get { return (bool)this["IsDeliveryAddressAsItem"]; }
			set { this["IsDeliveryAddressAsItem"] = value; }
		}

		//27.3.2014 nazev itemu pro dopravu
		[DefaultSettingValue("")]
		[UserScopedSetting]
		public string DeliveryAddressItemDescription
		{
			get { return (string)this["DeliveryAddressItemDescription"]; }
			set { this["DeliveryAddressItemDescription"] = value; }
		}

		/// <summary>
		/// Unlike most of the flags here, this one and UseDiscountAsAction default to true.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("true")]
		public bool UseRealStateStockStage
		{
			get { return (bool)this["UseRealStateStockStage"]; }
			set { this["UseRealStateStockStage"] = value; }
		}

		[DefaultSettingValue("")]
		[UserScopedSetting]
		public string CustomerMoneyCategory
		{
			get { return (string)this["CustomerMoneyCategory"]; }
			set { this["CustomerMoneyCategory"] = value; }
		}

		[DefaultSettingValue("true")]
		[UserScopedSetting]
		public bool UseDiscountAsAction
		{
			get { return (bool)this["UseDiscountAsAction"]; }
			set { this["UseDiscountAsAction"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("false")]
		public bool UseTreeAsDepartment
		{
			get { return (bool)this["UseTreeAsDepartment"]; }
			set { this["UseTreeAsDepartment"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("false")]
		public bool UseCatNumfromPLU
		{
			get { return (bool)this["UseCatNumfromPLU"]; }
			set { this["UseCatNumfromPLU"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("false")]
		public bool ItemsInSetAsItemsInOrder
		{
			get { return (bool)this["ItemsInSetAsItemsInOrder"]; }
			set { this["ItemsInSetAsItemsInOrder"] = value; }
		}

		/// <summary>
		/// The defaults "0" here and in OrderDescriptionFrom are parsed as int, so a stored value
		/// that is not an integer fails conversion when it is read.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")]
		public int DefaultAmountInStore
		{
			get { return (int)this["DefaultAmountInStore"]; }
			set { this["DefaultAmountInStore"] = value; }
		}

		[UserScopedSetting, DefaultSettingValue("0")]
		public int OrderDescriptionFrom
		{
			get { return (int)this["OrderDescriptionFrom"]; }
			set { this["OrderDescriptionFrom"] = value; }
		}

		#endregion
	}
}
