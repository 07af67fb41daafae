/*
 * Stores multi-column lookup rows in a string dictionary by joining the key columns, and
 * separately the value columns, into semicolon-separated strings. The constructor checks that the
 * LookupSqlTable definition has key and value columns. Add stores a row under its joined key.
 * getValues joins the requested key the same way and splits the stored string back into an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
      public class LookupTableException : Exception
    {
        public LookupSqlTable LookupParameters;
        public LookupTableException(string message, LookupSqlTable lookupParameters) : base(message) {
            LookupParameters = lookupParameters;
        }
        public LookupTableException(string message, LookupSqlTable lookupParameters, Exception innerException) : base(message,innerException) {
            LookupParameters = lookupParameters;        
        }
    }


    public class LookupTable : Dictionary<string, string>
    {
        private LookupSqlTable _creatingParameters;

        public LookupTable(LookupSqlTable parameters) {
            _creatingParameters = parameters;
            // The definition is stored before this check, so the exception still carries whatever
            // was passed, including null.
            if (parameters == null || parameters.keys == null || parameters.values == null ||
                parameters.keys.Count ==0 || parameters.values.Count==0 ) {
                    throw new LookupTableException("Lookup tabulka není správně nadefinována", parameters);
                }       
        }
        public void Add(string[] keyValues, string[] values)

        {
            string key = getKey(keyValues);
            string val = joinValues(values);
            // A repeated key is silently ignored, so the first row added for a key wins.
            if (ContainsKey(key) == false) { Add(key, val); }

        }
        public string[] getValues (string [] keyFields ){
            // Lookups must supply exactly as many key values as the definition has key columns.
            // Add does not check this count.
            if (keyFields == null || keyFields.Length != _creatingParameters.keys.Count) {
                    throw new LookupTableException("Nejsou zadány všechny klíčové hodnoty", _creatingParameters);
                }

            string key = getKey(keyFields);
            // An unknown key returns null rather than throwing.
            if (ContainsKey(key)) return splitValues(this[key]);
            return null;
        }

        private string getKey(string[] keyvalues) {
            return joinValues(keyvalues);       
        
        }
        /// <summary>
        /// For example, ["A","B"] gives "A;B" after the trailing separator is cut. An empty array
        /// leaves an empty string, and Substring(0, -1) then throws ArgumentOutOfRangeException.
        /// </summary>
        private string joinValues(string[] values) {          
            string result = string.Empty;
            foreach (string v in values) {
                result = result + v + ';';
                
            }
            result = result.Substring(0, result.Length - 1);
            return result;
        }
        private string[] splitValues(string value) {
            if (value == null) return null;
            return value.Split(new char[] { ';' });
        }
    }
}
