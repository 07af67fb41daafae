/*
 * An attribute allowed once on each property, holding an optional name and a separator character
 * for collection values.
 */
using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Data.SqlClient;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SchemaSetuperItemAttribute : Attribute
    {
        public const char DefaultCollectionSpliter = '|';
        private string _attributeName;
        private char _collectionSpliter;

        public char CollectionSpliter
        {
            // An unset separator is '\0', so the getter falls back to '|'; setting '\0' also gives
            // '|'.
            get { return _collectionSpliter == default(char) ? SchemaSetuperItemAttribute.DefaultCollectionSpliter : _collectionSpliter; }
            set { _collectionSpliter = value; }
        }

        public string AttributeName
        {
            get { return _attributeName; }
            set { _attributeName = value; }
        }
    }
}
