using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Quaretix.InShop.Misc.Configuration
{
	/// <summary>
	/// Konfigurace aplikace v XML souboru (config.xml), rozdelena do sekci s klici:
	/// <code>
	/// &lt;configuration&gt;
	///   &lt;section name="Shop.Directories"&gt;
	///     &lt;key name="Bin" value="bin" /&gt;
	///     &lt;key name="PWD" value="..." encrypt="true" /&gt;
	///   &lt;/section&gt;
	/// &lt;/configuration&gt;
	/// </code>
	/// Section and key names are compared without regard to case. A value written with the encrypt
	/// flag is stored encrypted (encrypt="true") and ReadValue and ReadValues return it decrypted.
	/// </summary>
	public class ConfigManager
	{
		#region Private classes

		private class ConfigValue
		{
			public string Key;
			/// <summary>
			/// Text as stored in the file, encrypted when Encrypted is set.
			/// </summary>
			public string Value;
			public bool Encrypted;
		}

		private class ConfigSection
		{
			public string Name;
			public List<ConfigValue> Values = new List<ConfigValue>();
		}

		#endregion

		#region Constants

		private const string ROOT_ELEMENT = "configuration";
		private const string SECTION_ELEMENT = "section";
		private const string KEY_ELEMENT = "key";
		private const string NAME_ATTRIBUTE = "name";
		private const string VALUE_ATTRIBUTE = "value";
		private const string ENCRYPT_ATTRIBUTE = "encrypt";

		// Klic a sul sifrovani hodnot konfigurace (AES-256, klic odvozen pres PBKDF2).
		private const string CRYPT_PASSPHRASE = "Quaretix.InShop.Misc.Configuration.ConfigManager";
		private static readonly byte[] CRYPT_SALT = Encoding.ASCII.GetBytes("InShop.config.xml");

		#endregion

		#region Members

		private List<ConfigSection> sections = new List<ConfigSection>();
		private bool emptyIfMissing = false;

		#endregion

		#region Constructors

		/// <summary>
		/// Prazdna konfigurace; ReadValue vraci null pro chybejici hodnotu.
		/// </summary>
		public ConfigManager()
		{
		}

		/// <summary>
		/// Prazdna konfigurace pro soubor, ktery nemusi existovat (napr. globalni nastaveni aplikace).
		/// </summary>
		/// <param name="emptyIfMissing">true: ReadValue returns an empty string instead of null for a
		/// missing section or key, so a settings file that was never loaded can still be read.</param>
		public ConfigManager(bool emptyIfMissing)
		{
			this.emptyIfMissing = emptyIfMissing;
		}

		#endregion

		#region Load / Save

		/// <summary>
		/// Nacte konfiguraci ze souboru; dosavadni obsah se zahodi.
		/// </summary>
		public void LoadConfig(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);

			List<ConfigSection> loaded = new List<ConfigSection>();
			if (doc.DocumentElement != null)
			{
				foreach (XmlNode sectionNode in doc.DocumentElement.ChildNodes)
				{
					if (sectionNode.NodeType != XmlNodeType.Element || sectionNode.Name != SECTION_ELEMENT)
						continue;

					ConfigSection section = new ConfigSection();
					section.Name = GetAttribute(sectionNode, NAME_ATTRIBUTE);
					foreach (XmlNode keyNode in sectionNode.ChildNodes)
					{
						if (keyNode.NodeType != XmlNodeType.Element || keyNode.Name != KEY_ELEMENT)
							continue;

						ConfigValue value = new ConfigValue();
						value.Key = GetAttribute(keyNode, NAME_ATTRIBUTE);
						value.Value = GetAttribute(keyNode, VALUE_ATTRIBUTE);
						value.Encrypted = String.Equals(GetAttribute(keyNode, ENCRYPT_ATTRIBUTE), "true", StringComparison.OrdinalIgnoreCase);
						section.Values.Add(value);
					}
					loaded.Add(section);
				}
			}
			sections = loaded;
		}

		/// <summary>
		/// Ulozi konfiguraci do souboru (sekce a klice v poradi, v jakem byly nacteny nebo pridany).
		/// </summary>
		public void SaveConfig(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = doc.CreateElement(ROOT_ELEMENT);
			doc.AppendChild(root);

			foreach (ConfigSection section in sections)
			{
				XmlElement sectionElement = doc.CreateElement(SECTION_ELEMENT);
				sectionElement.SetAttribute(NAME_ATTRIBUTE, section.Name);
				foreach (ConfigValue value in section.Values)
				{
					XmlElement keyElement = doc.CreateElement(KEY_ELEMENT);
					keyElement.SetAttribute(NAME_ATTRIBUTE, value.Key);
					keyElement.SetAttribute(VALUE_ATTRIBUTE, value.Value);
					if (value.Encrypted)
						keyElement.SetAttribute(ENCRYPT_ATTRIBUTE, "true");
					sectionElement.AppendChild(keyElement);
				}
				root.AppendChild(sectionElement);
			}

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				doc.Save(writer);
			}
		}

		#endregion

		#region Read / Write

		public bool SectionExists(string section)
		{
			return FindSection(section) != null;
		}

		public bool ValueExists(string section, string key)
		{
			return FindValue(section, key) != null;
		}

		/// <summary>
		/// Vrati hodnotu klice (desifrovanou, byla-li zapsana sifrovane); pokud sekce nebo klic
		/// neexistuje, vraci null (nebo prazdny retezec, viz konstruktor).
		/// </summary>
		public string ReadValue(string section, string key)
		{
			ConfigValue value = FindValue(section, key);
			if (value == null)
				return emptyIfMissing ? String.Empty : null;

			return GetPlainValue(value);
		}

		/// <summary>
		/// Vsechny klice sekce s jejich (desifrovanymi) hodnotami; null, pokud sekce neexistuje.
		/// </summary>
		public Hashtable ReadValues(string section)
		{
			ConfigSection configSection = FindSection(section);
			if (configSection == null)
				return null;

			Hashtable values = new Hashtable();
			foreach (ConfigValue value in configSection.Values)
				values[value.Key] = GetPlainValue(value);
			return values;
		}

		/// <summary>
		/// Zapise hodnotu nesifrovane; sekce i klic se zalozi, pokud neexistuji. Do souboru se
		/// zmena dostane az pres SaveConfig.
		/// </summary>
		public void WriteValue(string section, string key, string value)
		{
			WriteValue(section, key, value, false);
		}

		/// <summary>
		/// Zapise hodnotu; s encrypt = true se ulozi zasifrovana.
		/// </summary>
		public void WriteValue(string section, string key, string value, bool encrypt)
		{
			ConfigSection configSection = FindSection(section);
			if (configSection == null)
			{
				configSection = new ConfigSection();
				configSection.Name = section;
				sections.Add(configSection);
			}

			ConfigValue configValue = FindValue(configSection, key);
			if (configValue == null)
			{
				configValue = new ConfigValue();
				configValue.Key = key;
				configSection.Values.Add(configValue);
			}

			if (value == null) value = String.Empty;
			configValue.Encrypted = encrypt;
			configValue.Value = encrypt ? Encrypt(value) : value;
		}

		/// <summary>
		/// Odstrani sekci se vsemi klici.
		/// </summary>
		public void DeleteSection(string section)
		{
			ConfigSection configSection = FindSection(section);
			if (configSection != null)
				sections.Remove(configSection);
		}

		/// <summary>
		/// Adresa (domena) webu obchodu daneho skladu: WWWAddress ze sekce Shop.Connection.N;
		/// prazdny retezec, pokud neni nastavena.
		/// </summary>
		public string GetShopDomain(int warehouseIndex)
		{
			ConfigValue value = FindValue("Shop.Connection." + warehouseIndex.ToString(), "WWWAddress");
			if (value == null)
				return String.Empty;
			return GetPlainValue(value);
		}

		#endregion

		#region Private methods

		private static string GetAttribute(XmlNode node, string name)
		{
			XmlAttribute attribute = node.Attributes[name];
			return attribute == null ? String.Empty : attribute.Value;
		}

		private ConfigSection FindSection(string section)
		{
			foreach (ConfigSection configSection in sections)
			{
				if (String.Equals(configSection.Name, section, StringComparison.OrdinalIgnoreCase))
					return configSection;
			}
			return null;
		}

		private ConfigValue FindValue(string section, string key)
		{
			ConfigSection configSection = FindSection(section);
			return configSection == null ? null : FindValue(configSection, key);
		}

		private static ConfigValue FindValue(ConfigSection section, string key)
		{
			foreach (ConfigValue value in section.Values)
			{
				if (String.Equals(value.Key, key, StringComparison.OrdinalIgnoreCase))
					return value;
			}
			return null;
		}

		private static string GetPlainValue(ConfigValue value)
		{
			return value.Encrypted ? Decrypt(value.Value) : value.Value;
		}

		/// <summary>
		/// AES-256 (CBC) s klicem odvozenym z pevneho hesla; vysledek je Base64 z IV a sifrovanych dat.
		/// </summary>
		private static string Encrypt(string plainText)
		{
			using (Aes aes = CreateAes())
			{
				aes.GenerateIV();
				byte[] plain = Encoding.UTF8.GetBytes(plainText);
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
					byte[] result = new byte[aes.IV.Length + cipher.Length];
					Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
					Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
					return Convert.ToBase64String(result);
				}
			}
		}

		private static string Decrypt(string cipherText)
		{
			byte[] data = Convert.FromBase64String(cipherText);
			using (Aes aes = CreateAes())
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
					return Encoding.UTF8.GetString(plain);
				}
			}
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			using (Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(CRYPT_PASSPHRASE, CRYPT_SALT, 1000))
			{
				aes.Key = keyBytes.GetBytes(32);
			}
			return aes;
		}

		#endregion
	}
}
