/*
 * Lets a settings object mark its Mode-typed properties so their values can be pushed onto
 * ExchangeEntity items by name. ApplyMappers reads the source's marked properties by reflection
 * and builds a name-to-Mode map, keyed by the attribute's ExchangeEntityName or, when that is
 * empty, by the property name. It then sets the Mode of every item whose Name matches a key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExchangeEntityMapperAttribute : Attribute
    {
        public ExchangeEntityMapperAttribute() { }

        public ExchangeEntityMapperAttribute(string exchangeEntityName) { ExchangeEntityName = exchangeEntityName; }

        public string ExchangeEntityName
        {
            get { return _exchangeEntityName; }
            set { _exchangeEntityName = value; }
        }
        private string _exchangeEntityName;

        /// <summary>
        /// Aplikuje atributy ExchangeEntityMapperAttribute na kolekci ExchangeEntity.
        /// </summary>
        /// <remarks>Jako atributy mohou byt pouzity pouze vlastnosti typu Quaretix.InShop.DataConnectors.DataExchangeLayer.Mode</remarks>
        /// <param name="source">Objekt zdroj atributu</param>
        /// <param name="items">Cilove objekty</param>
        public static void ApplyMappers(object source, IEnumerable<ExchangeEntity> items)
        {
            Dictionary<string, Mode> modes = new Dictionary<string, Mode>();

            foreach (PropertyInfo pi in source.GetType().GetProperties())
            {
                object[] attributes = pi.GetCustomAttributes(typeof(ExchangeEntityMapperAttribute), true);
                if (attributes.Length == 0)
                    continue;

                // A marked property of any type other than Mode stops the whole mapping with
                // ExchangeEntityMapperException before any item is changed.
                if (pi.PropertyType != typeof(Mode))
                    throw new ExchangeEntityMapperException(string.Format(ExceptionsMessages.ExchangeEntityMapperExceptionPropertyInvalidType, pi.PropertyType, pi.Name, source.GetType()));
                ExchangeEntityMapperAttribute attr = (ExchangeEntityMapperAttribute)attributes[0];
                // Dictionary.Add throws ArgumentException if two marked properties resolve to the
                // same name, so each mapped name must be unique on the source type.
                modes.Add(string.IsNullOrEmpty(attr.ExchangeEntityName) ? pi.Name : attr.ExchangeEntityName, (Mode)pi.GetValue(source, new object[] { }));
            }

            foreach (ExchangeEntity item in items)
            {
                // The match uses the dictionary's default case-sensitive comparison, and items
                // with no matching name keep their current Mode.
                if (modes.ContainsKey(item.Name))
                    item.Mode = modes[item.Name];
            }
        }
    }
}
