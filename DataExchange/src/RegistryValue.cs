/*
 * Wraps one registry value, named by root key, subkey path and value name, with optional read and
 * write caching. Value either returns the cached fValue or reads the registry. Setting Value
 * caches it, marks it unflushed and writes it at once unless the write cache is on. A pending
 * cached value goes out through FlushCaches, through switching WriteCacheEnabled off, or through
 * the finalizer. Subclasses override GetValue and SetValue to convert, and RegistryString reads
 * any value as text and writes it as a registry string.
 */
using System;
using Microsoft.Win32;

namespace Quaretix.InShop.DataExchange
{
    public abstract class RegistryValue<RegistryDataType> where RegistryDataType : class
    {
        private RegistryKey RootKey;
        private string RegistryKeyName;
        private string RegistryValueName;

        private RegistryDataType fValue;
        private bool fReadCacheEnabled;
        private bool fWriteCacheEnabled;
        /// <summary>
        /// Set to false in both constructors and nowhere else, so a failed read falls back to
        /// DefaultValue and never throws.
        /// </summary>
        private bool ReadExceptionEnabled;

        private RegistryDataType DefaultValue;

        /// <summary>
        /// False from a Value set until a successful write. FlushCaches and the finalizer check it.
        /// </summary>
        private bool IsFlushed = true;
  
        public RegistryDataType Value
        {
            get
            {
                // With the read cache on the registry is not touched. The setter also updates
                // fValue, so the cache reflects later sets.
                if (fReadCacheEnabled) return fValue;
                return ReadFromRegistry();
            }
            set
            {
                IsFlushed = false;
                fValue = value;
                if (!WriteCacheEnabled) WriteToRegistry(value);
            }
        }

        public bool ReadCacheEnabled
        {
            get { return fReadCacheEnabled; }
            set
            {
                // Switching the cache on reloads fValue from the registry, which replaces a set
                // value that the write cache has not yet written.
                if (!fReadCacheEnabled && value)
                    fValue = ReadFromRegistry();
                fReadCacheEnabled = value;
            }
        }

        public bool WriteCacheEnabled
        {
            get { return fWriteCacheEnabled; }
            set
            {
                // Switching the cache off writes fValue even when nothing was set since the last
                // write.
                if (fWriteCacheEnabled && !value) WriteToRegistry(fValue);
                fWriteCacheEnabled = value;
            }
        }

        public RegistryValue(
            RegistryKey kRootKey, 
            string kRegistryKeyName, 
            string kRegistryValueName, 
            RegistryDataType kDefault, bool kReadCacheEnabled, bool kWriteCacheEnabled)
        {
            RootKey = kRootKey;
            RegistryKeyName = kRegistryKeyName;
            RegistryValueName = kRegistryValueName;
            DefaultValue = kDefault;
            ReadExceptionEnabled = false;
            // Reads the value once into fValue when kReadCacheEnabled is true. A missing value
            // gives kDefault.
            if (kReadCacheEnabled) fValue = ReadFromRegistry();
        }

        public RegistryValue(
            RegistryKey kRootKey,
            string kRegistryKeyName,
            string kRegistryValueName,
            bool kReadCacheEnabled, bool kWriteCacheEnabled)
        {
            RootKey = kRootKey;
            RegistryKeyName = kRegistryKeyName;
            RegistryValueName = kRegistryValueName;
            ReadExceptionEnabled = false;
            // DefaultValue stays null here, so failed reads yield null.
            if (kReadCacheEnabled) fValue = ReadFromRegistry();
        }
  
        ~RegistryValue()
        {
            // Pending values are written only through FlushCaches, which acts only when the write
            // cache is on.
            if (!IsFlushed) FlushCaches();
        }
  
        public void FlushCaches()
        {
            // Writes the cached value when the write cache is on and a set value is still pending.
            if (fWriteCacheEnabled && !IsFlushed)
            {
                WriteToRegistry(fValue);
            }
        }
  
        protected virtual RegistryDataType GetValue(RegistryKey Key, string RegistryValueName)
        {
            // A value of another type, or a missing value, becomes null through the as cast.
            return Key.GetValue(RegistryValueName) as RegistryDataType;
        }
  
        protected virtual void SetValue(RegistryKey Key, string RegistryValueName, RegistryDataType Value)
        {
            Key.SetValue(RegistryValueName, Value);
        }

        /// <summary>
        /// A missing subkey, or any exception from opening the key or from GetValue, leaves
        /// DataAvailable false and returns DefaultValue. A present subkey whose value is missing
        /// returns whatever GetValue gives, which is null in the base class.
        /// </summary>
        private RegistryDataType ReadFromRegistry()
        {
            bool DataAvailable = false;
            RegistryDataType result = DefaultValue;
            try
            {
                RegistryKey Key = RootKey.OpenSubKey(RegistryKeyName);
                if (Key != null)
                {
                    result = GetValue(Key, RegistryValueName);
                    DataAvailable = true;
                }
            }
            catch
            {
            }
            
            if (!DataAvailable)
            {
                if (ReadExceptionEnabled)
                    throw new Exception(
                        "ERROR: Nelze precist hodnotu z registru: " +
                        RootKey.Name + "\\" +
                        RegistryKeyName + "\\" +
                        RegistryValueName);
                else result = DefaultValue;
            }
            return result;
        }

        /// <summary>
        /// Opens the subkey for writing and creates it first when it is absent. Exceptions are not
        /// caught, so they reach the caller and IsFlushed stays false.
        /// </summary>
        private bool WriteToRegistry(RegistryDataType NewValue)
        {
            bool DataWritten = false;
            try
            {
                // Writes go under the same root key the value is read from.
                RegistryKey Key = 
                    RootKey.OpenSubKey(
                      RegistryKeyName, true);
                if (Key == null)
                {
                    RootKey.CreateSubKey(RegistryKeyName);
                    Key = 
                        RootKey.OpenSubKey(
                          RegistryKeyName, true);
                }
                SetValue(
                    Key, RegistryValueName, NewValue);
                DataWritten = true;
            }
            finally
            {
            }
            if (DataWritten) IsFlushed = true;
            return DataWritten;
        }

    }

    public class RegistryString : RegistryValue<string>
    {

        public RegistryString(
            RegistryKey kRootKey,
            string kRegistryKeyName,
            string kRegistryValueName,
            string kDefault,
            bool kReadCacheEnabled, bool kWriteCacheEnabled)
            :base(kRootKey, kRegistryKeyName, kRegistryValueName, kDefault, kReadCacheEnabled, kWriteCacheEnabled)
        {
        }

        public RegistryString(
            RegistryKey kRootKey,
            string kRegistryKeyName,
            string kRegistryValueName,
            bool kReadCacheEnabled, bool kWriteCacheEnabled)
            : base(kRootKey, kRegistryKeyName, kRegistryValueName, kReadCacheEnabled, kWriteCacheEnabled)
        {
        }

        /// <summary>
        /// Throws when the value is missing. ReadFromRegistry catches that before DataAvailable is
        /// set, so the read yields DefaultValue rather than null.
        /// </summary>
        protected override string GetValue(RegistryKey Key, string RegistryValueName)
        {
            object obj = Key.GetValue(RegistryValueName);
            if (obj == null)
                throw new Exception("Nelze načíst neexistující hodnotu " + RegistryValueName + " z registru");
            
            return obj.ToString();
        }

        protected override void SetValue(RegistryKey Key, string RegistryValueName, string Value)
        {
            // Always stores the text as RegistryValueKind.String.
            Key.SetValue(RegistryValueName, Value, RegistryValueKind.String);
        }
    }
}
