using System;
using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;
using System.Collections.Generic;
using Quaretix.InShop.Misc;
using System.IO;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Class for manufacturers
	/// </summary>
	/// <remarks>It implements <see cref="ISObjectBase"/></remarks>
	public class Manufacturer : ISObjectBase
	{
        /// <summary>
        /// Nazev property pro logo
        /// </summary>
        private const string LOGO_PROPERTY = "logo";
		private ProductCollection _Products;
		private ManufacturerAttributes _Attributes = new ManufacturerAttributes();
		
		/// <summary>
		/// Internal id of created manufacturer.
		/// </summary>
		public int IDManufacturer 
		{
			// The id has no setter and no CheckAttributes call, so it is read straight from the
			// attributes and never triggers a lazy load.
			get { return _Attributes.IDManufacturer; }
		}
		/// <summary>
		/// Name of the manufacturer.
		/// </summary>
		[ExchangeAttrs(true)]
		public String Name 
		{
			get
			{
				// CheckAttributes runs before the attribute is read, so a lazily loaded object has
				// its data in place first.
				CheckAttributes("Name");
                return _Attributes.Name; 
			}
			set
			{
				// Each setter passes through SetAttrribute with the old and the new value, so
				// every change goes the same way and the object can tell it has been modified.
				_Attributes.Name = SetAttrribute(_Attributes.Name, value); 
			}
		}
		/// <summary>
		/// URL for manufacturer's logo.
		/// </summary>
		[ExchangeAttrs(true)]
		public String Logo
        {
			get
			{
				CheckAttributes("Logo");
				return _Attributes.Logo; 
			}
			set
			{
				_Attributes.Logo = SetAttrribute(_Attributes.Logo, value); 
			}
		}

        /// <summary>
        /// ID loga
        /// </summary>
        [ExchangeAttrs(true)]
        public string IDLogo
        {
            get { CheckAttributes("IDLogo"); return _Attributes.IDLogo; }
            set { _Attributes.IDLogo = SetAttrribute(_Attributes.IDLogo, value); }
        }
		/// <summary>
		/// External url address for manufacturer's web page.
		/// </summary>
		[ExchangeAttrs(true)]
		public String Link
        {
			get
			{
				CheckAttributes("Link");
				return _Attributes.Link; 
			}
			set
			{
				_Attributes.Link = SetAttrribute(_Attributes.Link, value); 
			}
		}

		/// <summary>
		/// Konstruktor, ktery umi nacist manufacturera z DB, pokud existuje.
		/// </summary>
		/// <remarks>
		/// Tento konstruktor umi nacist manufacturera z DB podle jeho id. 
		/// </remarks>
		/// <param name="inBusinessCore">Reference na BusinessCore, s kterym je objekt provazany.</param>
		/// <param name="PrimaryKey">Id vyrobce v DB</param>
		public Manufacturer(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{}

        /// <summary>
		/// Konstruktor, ktery umi nacist vyrobce z DB, pokud existuje.
		/// </summary>
		/// <remarks>
		/// Tento konstruktor umi nacist vyrobce z DB podle jeho ExternalID. 
		/// </remarks>
        /// <param name="inBusinessCore">Reference na BusinessCore, s kterym je objekt provazany.</param>
        /// <param name="inExternalID">Retezec, odpovidajici externiemu ID.</param>
        /// <param name="NestID">Id zanoreni, do ktereho je vyrobce zarazen.</param>
        /// <param name="InvokeErrorOnMissing">Pokud je true a vyrobce nelze nacist,
        /// je vyvolana vyjimka.</param>
		public Manufacturer(BusinessCore inBusinessCore, String inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(13, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		{}
		
		/// <summary>
		/// Create a manufacturer object from a given data set.
		/// </summary>
		/// <remarks>
		/// This is typical internal constructor, which is used by the businesslayer
		/// architecture, when needing to create a manufacturer.
		/// </remarks>
		/// <param name="inBusinessCore">The BusinessCore object to work with.</param>
		/// <param name="Data">Data for manufacturer.</param>
		/// <param name="Property">Root property, where the data is to be found.</param>
		public Manufacturer(BusinessCore inBusinessCore, ObjectData Data, String Property)
			:base(inBusinessCore, Data, Property)
		{}

        /// <summary>
		/// Creates an empty (unsaved) manufacturers object.
		/// </summary>
		/// <param name="inBusinessCore">The BusinessCore object to work with.</param>
		public Manufacturer(BusinessCore inBusinessCore)
			:base(13, inBusinessCore)
		{} 		
		
		
		/// <summary>
		/// Collection of products.
		/// </summary>
		public ProductCollection Products
		{
			// Only read here and never assigned in this class, so it stays null unless a base type
			// fills it.
			get { return _Products; }
		}

		/// <summary>
		/// Returns the object's attributes.
		/// </summary>
		/// <remarks>
		/// This is used internally by the business architecture.
		/// </remarks>
		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}

		/// <summary>
		/// Kontroluje, zda obrazek se zadanym jmenem existuje.
		/// </summary>
		/// <param name="Name">Nazev obrazku</param>
		/// <param name="PictureType">Typ obrazku</param>
		/// <returns></returns>
		public bool PictureExists(string Name, Int16 PictureType)
		{
			SqlParameter[] param = new SqlParameter[3];
			param[0]=new SqlParameter("@intIDManufacturer", PrimaryKey);
			param[1]=new SqlParameter("@strPictureName", Name);
			param[2]=new SqlParameter("@intPictureType", PictureType);
			
			// The stored procedure returns a count; Convert.ToInt32 turns a null or DBNull result
			// into 0, which gives false.
			object res = _BusinessCore.DBEngineMod.ExecuteScalar("sp_manufacturerpicture_exists", param);
			int i=Convert.ToInt32(res);

			return i>0;
		}


		#region obrazky
		/// <summary>
		/// Upravi cestu k logu vyrobce na nazev souboru a objekt ulozi.
		/// </summary>
		/// <param name="AbsolutePath">Absolutni cesta k adresari s webem</param>
		public override void ReUpdateFilePaths(string AbsolutePath)
		{
            // Only a non-empty logo path is rewritten, but Save always runs, even when nothing
            // changed.
            if (!string.IsNullOrEmpty(Logo))
		    	 Logo=ReUpdatePath(Logo,AbsolutePath);
     		
		  	Save();							

		}

        /// <summary>
        /// Funkce, ktera opravuje cestu k externim souborum
        /// </summary>
        /// <param name="OldPath">Retezec s cestou</param>
        /// <param name="AbsolutePath">retezec s absulutni cestou</param>
        /// <returns>Nova cesta k souboru bez absolutni casti</returns>
        public static string ReUpdatePath(string OldPath, string AbsolutePath)
        {
            // http and https addresses are compared case-insensitively and returned unchanged,
            // because they are not local files.
            if ((OldPath.ToLower().StartsWith("http://")) || (OldPath.ToLower().StartsWith("https://")))
                return OldPath;
            
            // A rooted path keeps only the file name, for example "C:\web\img\logo.png" becomes
            // "logo.png", whether or not the file exists.
            if (Path.IsPathRooted(OldPath))
            {
                 //retezec je absolutni cesta k souboru
                 return Path.GetFileName(OldPath);
            }
            else
            {
                //retezec neni absolutni cesta k souboru -> zkusim, jestli to neni relativni cesta
                if (File.Exists(Path.Combine(AbsolutePath, OldPath)))
                {
                    // A relative path is shortened to its file name only when the file exists
                    // under AbsolutePath; otherwise it stays untouched, so it can still be
                    // resolved later.
                    return Path.GetFileName(OldPath);
                }
                else
                    return OldPath;
            }
        }

		/// <summary>
		/// Ziska GUID obrazku
		/// </summary>
		/// <param name="Property">Nazev property</param>
		/// <returns>Guid obrazku</returns>
        public override string GetPictureGuid(string Property)
        {
            // Properties known to the base as file properties come first, and the logo is only
            // checked after them.
            if (IsFilesProp(Property))
                return base.GetPictureGuid(Property);
            else
            {
                // Property names are matched case-insensitively, so "Logo" and "logo" both hit
                // LOGO_PROPERTY.
                switch (Property.ToLower())
                {
                    case LOGO_PROPERTY:
                        return IDLogo;
                }
            }

            // An unknown property yields an empty string, not null.
            return string.Empty;
        }


		/// <summary>
		/// Nastavi ID obrazku
		/// </summary>
		/// <param name="Property">Nazev property</param>
		/// <param name="guid">Nastavovane id obrazku</param>
        public override void SetPictureGuid(string Property, string guid)
        {
            // An unknown property is ignored without any error.
            if (IsFilesProp(Property))
                base.SetPictureGuid(Property, guid);
            else
            {
                switch (Property.ToLower())
                {
                    case LOGO_PROPERTY:
                        IDLogo = guid;
                        break;
                }
            }
        }

		/// <summary>
		/// Vrati typ obrazku
		/// </summary>
		/// <param name="Property"></param>
        /// <returns>Typ obrazku</returns>
        public override int GetPictureType(string Property)
        {
            if (IsFilesProp(Property))
                return base.GetPictureType(Property);
            else
            {
                switch (Property.ToLower())
                {
                    case LOGO_PROPERTY:
                        // The logo is picture type 0; an unknown property gives -1.
                        return 0;
                }
            }

            return -1;
		}

        /// <summary>
        /// Vraci pole informaci o obrazcich vcetne loga vyrobce
        /// </summary>
        public override PictureInfo[] GetPictureInfos()
        {
            // The logo entry is always added, even when Logo and IDLogo are empty.
            PictureInfo[] arpict = base.GetPictureInfos();
            PictureInfo pict = new PictureInfo();
            pict.Path = Logo;
            pict.PictureID = IDLogo;
            pict.Property = "Logo";
            pict.ObjectDef = "Catalogue\\Manufacturers";
            pict.ExternalID = ISObject.ExternalID;
            pict.IDISObjectType = ISObject.IDISObjectType;

            // A null base result is treated as empty, so the result always holds at least the logo
            // entry.
            if ((arpict == null) || (arpict.Length == 0))
                return new PictureInfo[] { pict };
            else
            {
                List<PictureInfo> li = new List<PictureInfo>();
                li.AddRange(arpict);
                li.Add(pict);
                return li.ToArray();
            }
        }
	

        #endregion			
	}	
}
