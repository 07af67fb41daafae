using System;
using System.Data.SqlClient;

namespace Quaretix.inShop.DatabaseLayer.DBEngine
{
    /// <summary>
    /// Marks a field or property to be stored as a setting under Key, with Serializer as the type
    /// that converts the value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field|AttributeTargets.Property)]
    public class SqlSettingAttribute : Attribute
    {
        private Type _serializer;
        /// <summary>
        /// Serializer instance used for serializing - deserializing property
        /// </summary>
        public Type Serializer
        {
            get { return _serializer; }
            set { _serializer = value; }
        }

        private string _key;
        /// <summary>
        /// Key to which should the field/propertyset in database
        /// </summary>
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Constructor is used as attributes and this constructor is mandatory
        /// </summary>
        /// <param name="key">key to which should the field/propertyset in database</param>
        public SqlSettingAttribute(string key, Type serializer) {
            this.Key = key;
            this.Serializer = serializer;
        }
        /// <summary>
        /// With no serializer given, Serializer stays null.
        /// </summary>
        public SqlSettingAttribute(string key):this(key, null){
        }
    }
}
