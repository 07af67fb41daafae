/*
 * Supplies an export with every business object of one type, read from a collection that
 * BusinessCore returns and narrowed by optional constraint filters. Either public constructor sets
 * the core's export mode to ALL, fetches the collection (by type alone, or through the exchange
 * configuration), and adds one filter value to the collection's dynamic SQL filter root per
 * DefaultProps entry. Callers then walk the objects by index through Count and GetObject and may
 * free each one with ClearItemFromMemory. PagingEnabled changes the collection's page size, so it
 * needs a constructor that assigned the collection to have run first.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Trida starajici se o export vsech zalezitosti do InShopu
	/// 
	/// Note:
	/// Vzhledem k tomu, ze se v prubehu exportu modifikuji data
	/// ObjectCacheCollection, tak prechod pres Collection probiha na zaver
	/// exportu.
	/// </summary>
    public class AllItemsReader : IObjectReader
    {
		#region Promenne
		/// <summary>
		/// Colecton
		/// </summary>
		protected BasicCollection _Objects;
		/// <summary>
		/// pro zmenu parametru
		/// </summary>
		protected int _ISObjectType;
		/// <summary>
		/// omezujici vyraz + hodnota + operator
		/// </summary>
		private List<DefaultProps> _DefaultProps = null;
		/// <summary>
		/// Do false, pokud je sekce na trvalo zakazana
		/// </summary>
		private bool _pagingEnabled = false;

		/// <summary>
		/// BusinessCore
		/// </summary>
		protected BusinessCore _BusinessCore;
		#endregion

		#region Properties
		#region Properties IConnectorReader
		/// <summary>
		/// Pro specifikaci cteni
		/// </summary>
		public List<DefaultProps> DefaultProps
		{
			get { return _DefaultProps; }
			set { _DefaultProps = value; }
		}

		/// <summary>
		/// Do collectionu
		/// </summary>
		public BasicCollection Collection
		{
			get { return _Objects; }
		}
		#endregion

		/// <summary>
		/// Pagging - pro aktivaci nastavte na true
		/// </summary>
		public bool PagingEnabled
		{
			get
			{
				return _pagingEnabled;
			}
			set
			{
				_pagingEnabled = value;

				// True sets the collection's page size to 50000 and false sets it back to 0. Under
				// the protected parameterless constructor _Objects stays null, so setting this
				// property there throws NullReferenceException.
				if (value)
					_Objects.PageSize = 50000;
				else
					_Objects.PageSize = 0;
			}
		}
		#endregion

		#region Konstruktory
        /// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="ISObjectType">Typ objektu, ktery se ma nacist z databaze</param>
		public AllItemsReader(int ISObjectType, BusinessCore inBusinessCore, List<DefaultProps> defProps)
		{
			_ISObjectType = ISObjectType;
			_BusinessCore = inBusinessCore;
			
			// The export mode is set on the shared BusinessCore before the collection is
			// requested, so it stays ALL for anything else that uses the same core afterwards.
			_BusinessCore.ExportMode = EnumExportMode.ALL;
			_Objects = _BusinessCore.GetCollectionByISObjectType(_ISObjectType);

			DefaultProps = defProps;

			if (DefaultProps != null)
				for (int i = 0; i < DefaultProps.Count; i++)
				{
					// Each entry adds one filter: its Constraint name is resolved through the
					// configuration, and then its Operator and ConstraintValue are copied. The
					// Property and Value fields of DefaultProps are not used here. The cast throws
					// InvalidCastException if the filter root is not a FilterBindOperator.
					WhereFilterValue filter = ((FilterBindOperator)_Objects.DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint(DefaultProps[i].Constraint));
					filter.CompareOperator = DefaultProps[i].Operator;
					filter.Value = DefaultProps[i].ConstraintValue;
				}

			//PovoleniPagingu
			if (_pagingEnabled)
				_Objects.PageSize = 50000;
		}

		/// <summary>
		/// Konstruktor pro odvozene tridy
		/// </summary>
		protected AllItemsReader()
		{
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="ISObjectType">Typ objektu, ktery se ma nacist z databaze</param>
		/// <param name="ExchCfg">konfigurace exportu</param>
		public AllItemsReader(int ISObjectType, ExchConfig ExchCfg, BusinessCore inBusinessCore, List<DefaultProps> defProps)
		{
			_BusinessCore = inBusinessCore;
			
			_BusinessCore.ExportMode = EnumExportMode.ALL;
			// This overload takes its collection from the exchange configuration, not from the
			// type number alone.
			_Objects = _BusinessCore.GetBindCollectionWithAllISObjects(ExchCfg, ISObjectType);

			DefaultProps = defProps;

			if (DefaultProps != null)
				for (int i = 0; i < DefaultProps.Count; i++)
				{
					WhereFilterValue filter = ((FilterBindOperator)_Objects.DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint(DefaultProps[i].Constraint));
					filter.CompareOperator = DefaultProps[i].Operator;
					filter.Value = DefaultProps[i].ConstraintValue;
				}

			//PovoleniPagingu
			if (_pagingEnabled)
				_Objects.PageSize = 50000;
		}
		#endregion

        #region IObjecteReader

		/// <summary>
		/// Uvolni polozku z pameti
		/// </summary>
		/// <param name="index"></param>
		public void ClearItemFromMemory(int index)
		{
			_Objects.ClearItemFromMemory(index);
		}

		/// <summary>
		/// Getter objektu
		/// </summary>
		/// <param name="index">Index</param>
		/// <returns>Objekt</returns>
		public BaseBusinessObject GetObject(int index)
		{
			// The index runs from 0 to Count - 1 over the collection. Both this method and Count
			// cast the collection to InShopCollection and throw if it is another BasicCollection.
			return (BaseBusinessObject)((InShopCollection)_Objects)[index];
		}

		/// <summary>
		/// Metoda vrati pocet objektu.
		/// </summary>
		public int Count
		{
			get { return ((InShopCollection)_Objects).Count; }
		}
		#endregion

		#region IConnectorReader

		public void ChangeExchangeConfig(Exporter.ExportConfigEventArgs args)
		{
			//not implemented for this reader
		}

		#endregion
	}
}
