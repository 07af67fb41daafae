using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.inShop.DatabaseLayer.DBEngine
{
    /// <summary>
    /// Implements application settings store backed by SQL configuration
    /// </summary>
    public class SqlSettingsProvider : SettingsProvider
    {
        //
        // Variables
        //

        private string _applicationName;
        /// <summary>
        /// Shared by every provider instance and must be assigned before any settings are read or
        /// written, since both paths call it without a null check.
        /// </summary>
        public static SQLConfig SqlConfig = null;


        //
        // Constructors
        //

        /// <summary>
        /// Create instance of SqlSettingsProvider
        /// </summary>
        public SqlSettingsProvider()
        {
        }

        //
        // Public properties
        //

        /// <summary>
        /// Gets the name of the executing assembly; the set value is only stored.
        /// </summary>
        public override string ApplicationName
        {
            get
            {
                // The stored _applicationName is never returned, so sections and keys do not
                // depend on what callers assign here.
                return Assembly.GetExecutingAssembly().GetName().Name;
            }
            set
            {
                _applicationName = value;
            }
        }

        //
        // Public methods
        //

        /// <summary>
        /// Initializes provider
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            // The provider registers under the assembly name, whatever name the configuration
            // passes in.
            base.Initialize(this.ApplicationName, config);
        }

        /// <summary>
        /// Returns the collection of setting values that are stored in the data source.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            // Create new collection of values
            SettingsPropertyValueCollection properties = new SettingsPropertyValueCollection();

            // Iterate through the settings to be retrieved
            foreach (SettingsProperty property in collection)
            {
                // Setup blank entry
                object value = null;
                SettingsPropertyValue pv = new SettingsPropertyValue(property);

                // A setting with no stored row keeps the default value that SettingsPropertyValue
                // derives from the property.
                if (SqlConfig.ValueExists(GetSectionName(context), GetSettingKey(property)))
                {
                    bool deserialized = false;
                    value = SqlConfig.ReadValue(GetSectionName(context), GetSettingKey(property));
                    if (property.Attributes.ContainsKey(typeof(SqlSettingAttribute)))
                    {
                        Type serializerType = ((SqlSettingAttribute)property.Attributes[typeof(SqlSettingAttribute)]).Serializer;
                        if (serializerType != null)
                        {
                            // Serializer types need a public parameterless constructor; a new
                            // instance is created for every setting read.
                            ISqlSettingSerializer serializer = serializerType.GetConstructor(Type.EmptyTypes).Invoke(new object[0]) as ISqlSettingSerializer;
                            // A type that constructs but does not implement ISqlSettingSerializer
                            // fails here rather than being silently ignored.
                            if (serializer == null) throw new TypeLoadException("SqlSettingAttribute.Serializer is not a type of ISqlSettingSerializer.");
                            value = serializer.Deserialize(value, property.PropertyType, property.Name);
                            deserialized = true;
                        }
                    }
                    if (!deserialized)
                    {
                        // Enums without a custom serializer are stored as their names, so renaming
                        // an enum member orphans saved values.
                        if (property.PropertyType.IsEnum) value = new EnumSqlSettingSerializer().Deserialize(value, property.PropertyType, property.Name);
                    }

                    // A null result, such as an unparsable enum name, leaves the default in place
                    // instead of overwriting it.
                    if (value != null) pv.PropertyValue = value;
                }

                // Freshly loaded values start clean so that SetPropertyValues writes back only
                // what the caller changed.
                pv.IsDirty = false;
                properties.Add(pv);
            }

            return properties;
        }

        /// <summary>
        /// Stores the collection of setting values in the data source.
        /// </summary>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            // Iterate through the settings to be stored
            // Only IsDirty settings are stored
            foreach (SettingsPropertyValue propertyValue in collection)
            {
                // Unchanged settings are skipped, which also avoids writing defaults for settings
                // that were never stored.
                if (!propertyValue.IsDirty) continue;

                object value = propertyValue.PropertyValue;
                bool serialized = false;
                if (propertyValue.Property.Attributes.ContainsKey(typeof(SqlSettingAttribute)))
                {
                    Type serializerType = ((SqlSettingAttribute)propertyValue.Property.Attributes[typeof(SqlSettingAttribute)]).Serializer;
                    if (serializerType != null)
                    {
                        ISqlSettingSerializer serializer = serializerType.GetConstructor(Type.EmptyTypes).Invoke(new object[0]) as ISqlSettingSerializer;
                        if (serializer == null) throw new TypeLoadException("SqlSettingAttribute.Serializer is not a type of ISqlSettingSerializer.");
                        value = serializer.Serialize(value, propertyValue.Property.PropertyType, propertyValue.Property.Name);
                        serialized = true;
                    }
                }
                if (!serialized)
                {
                    if (propertyValue.Property.PropertyType.IsEnum) value = new EnumSqlSettingSerializer().Serialize(value, propertyValue.Property.PropertyType, propertyValue.Property.Name);
                }

                // A null value is never written, so setting a property to null leaves the
                // previously stored value untouched.
                if (value != null) SqlConfig.WriteValue(GetSectionName(context), GetSettingKey(propertyValue.Property), value);
            }
        }

        //
        // Private methods
        //

        /// <summary>
        /// Returns name of the section to which to write setting value.
        /// </summary>
        private string GetSectionName(SettingsContext context)
        {
            // The settings group name is the section, so two settings classes with the same group
            // name share keys.
            return context["GroupName"].ToString();
        }

        /// <summary>
        /// Returns name of the key to which to write setting value.
        /// </summary>
        private string GetSettingKey(SettingsProperty property)
        {
            string key = null;
            if (property.Attributes.ContainsKey(typeof(SqlSettingAttribute))) key = ((SqlSettingAttribute)property.Attributes[typeof(SqlSettingAttribute)]).Key;
            // An empty attribute key falls back to the property name.
            if (string.IsNullOrEmpty(key)) key = property.Name;
            
            // user scoped settings are suffixed with the machine name and the username
            // globally scoped settings have no suffix
            return string.Format(IsUserScoped(property) ? "{0}_{1}_{2}" : "{0}", key, Environment.MachineName, Environment.UserName);
        }

        /// <summary>
        /// Returns True if property has assigned UserScopedSetting attribute.
        /// </summary>
        private bool IsUserScoped(SettingsProperty property)
        {
            return property.Attributes.ContainsKey(typeof(UserScopedSettingAttribute));
        }
    }
}
