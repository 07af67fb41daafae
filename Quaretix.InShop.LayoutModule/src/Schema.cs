/*
 * Represents a layout schema, a directory of CSS files whose names (PossibleSchemata) run parallel
 * by position to Layout values (LayoutIdentifiers) and to per-layout flags (InsertedCssEnabled),
 * all stored as semicolon-joined strings in SchemaAttributes. The list properties parse these
 * strings lazily through SplitBySemiColon and cache the result, and their setters join the list
 * back into the attribute. The picture overrides map a Layout name to its position, hash Directory
 * plus file name into a sub-level ID and look up the file's GUID at level 4. Clone copies the
 * attributes into a new saved schema, points it at the root original and copies its image usages.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.LayoutModule
{
    public class Schema : ISObjectBase
    {
 
        /// <summary>
        /// Holds every persisted value; the Str properties, SelectedLayout and the list setters all
        /// write into this object.
        /// </summary>
        private SchemaAttributes _Attributes = new SchemaAttributes();
        private SkinCollection _Skins;
        private TemplateSetForSchemaCollection _TemplateSets;
        private ImageCollection _AllImages;
        private ImageCollection _SelectedImages;
        private Layout _SelectedLayout;
        /// <summary>
        /// Caches parsed from the attributes on first read; setting StrPossibleSchemata or
        /// StrLayoutIdentifiers later does not reset them.
        /// </summary>
        private List<string> _PossibleSchemata;
        private List<Layout> _LayoutIdentifiers;
        private ImageUsageConditionForSchemaCollection _ImageUsages;
        /// <summary>
        /// Cached instance for OriginalSchema; its key is kept in _Attributes.IDOriginalSchema.
        /// </summary>
        private Schema _OriginalSchema = null;
        /// <summary>
        /// Cached flags for InsertedCssEnabled, built from InsertedCss on first read.
        /// </summary>
        private List<bool> _InsertedCssEnabled = null;
        #region Construktor

        public Schema(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Looks up a schema by external ID within nest NestID, passing InvokeErrorOnMissing on to
        /// the base lookup.
        /// </summary>
        public Schema(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base((int)ISObjectTypeEnum.SCHEMA, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        { }

        public Schema(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// Creates a new schema of the schema object type; Clone starts from this constructor.
        /// </summary>
        public Schema(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.SCHEMA, inBusinessCore) { }
        #endregion
        /// <summary>
        /// Gives the base class this schema's own attribute object.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        /// <summary>
        /// Creates and saves a copy stored under directory, whose Name (TextID) is set to that
        /// directory as well. The original is taken over from the source when it has one: cloning A
        /// gives B with original A, and cloning B gives C with original A too. Any exception is
        /// swallowed, so the caller gets null if construction failed or a partly set clone
        /// otherwise.
        /// </summary>
        public Schema Clone(string directory)
        {
            Schema retVal = null;
            try
            {
                retVal = new Schema(_BusinessCore);
                retVal.FilesPath = this.FilesPath;
                retVal.Directory = directory;
                retVal.StrSelectedLayout = this.StrSelectedLayout;
                retVal.StrPossibleSchemata = this.StrPossibleSchemata;
                retVal.StrLayoutIdentifiers = this.StrLayoutIdentifiers;
                retVal.ISObject.TextID = directory;
                if (this.OriginalSchema == null)
                    retVal.OriginalSchema = this;
                else
                    retVal.OriginalSchema = this.OriginalSchema;

                Image newimage = null;
                // The flags are copied as text, so the clone keeps the same per-layout CSS flags.
                retVal.InsertedCss = this.InsertedCss;
                // The clone is saved before its image usages are copied, and each copied usage
                // then names it as its Schema.
                retVal.Save();
                if (this.ImageUsages != null)
                {
                    for (int i = 0; i < this.ImageUsages.Count; i++)
                    {
                        // The same Image object is reused, not copied: it gains a second usage
                        // that points at the clone, and the image is then prepared for update and
                        // saved.
                        newimage = this.ImageUsages[i].Image;
                        ImageUsageCondition iuc = new ImageUsageCondition(this._BusinessCore);
                        iuc.Schema = retVal;
                        iuc.Language = this.ImageUsages[i].Language;
                        iuc.ImageIdentifier = this.ImageUsages[i].ImageIdentifier;
                        iuc.Image = newimage;
                        newimage.ImageUsages.Add(iuc);
                        retVal.ImageUsages.Add(iuc);
                        newimage.PrepareForUpdate();
                        newimage.Save();
                    }
                }
            }
            catch
            { }
            return retVal;
        }

        public int IDSchema
        {
            get
            {
                CheckAttributes("IDSchema");
                return _Attributes.IDSchema;
            }
        }

        public string FilesPath
        {
            get
            {
                CheckAttributes("FilesPath");
                return _Attributes.FilesPath;
            }
            set
            {
                _Attributes.FilesPath = SetAttrribute(_Attributes.FilesPath, value);
            }
        }

        public string Directory
        {
            get
            {
                CheckAttributes("Directory");
                return _Attributes.Directory;
            }
            set
            {
                _Attributes.Directory = SetAttrribute(_Attributes.Directory, value);
            }
        }

        /// <summary>
        /// Raw text of the selected layout; SelectedLayout reads and writes the same attribute as
        /// an enum value.
        /// </summary>
        public string StrSelectedLayout
        {
            get
            {
                CheckAttributes("SelectedLayout");
                return _Attributes.SelectedLayout;
            }
            set
            {
                _Attributes.SelectedLayout = SetAttrribute(_Attributes.SelectedLayout, value);
            }
        }

        /// <summary>
        /// Raw semicolon-joined file list behind PossibleSchemata; setting it does not refresh a
        /// list that PossibleSchemata has already cached.
        /// </summary>
        public string StrPossibleSchemata
        {
            get
            {
                CheckAttributes("PossibleSchemata");
                return _Attributes.PossibleSchemata;
            }
            set
            {
                _Attributes.PossibleSchemata = SetAttrribute(_Attributes.PossibleSchemata, value);
            }
        }

        /// <summary>
        /// Raw semicolon-joined Layout names behind LayoutIdentifiers; setting it does not refresh
        /// a list that LayoutIdentifiers has already cached.
        /// </summary>
        public string StrLayoutIdentifiers
        {
            get
            {
                CheckAttributes("LayoutIdentifiers");
                return _Attributes.LayoutIdentifiers;
            }
            set
            {
                _Attributes.LayoutIdentifiers = SetAttrribute(_Attributes.LayoutIdentifiers, value);
            }
        }

        public Layout SelectedLayout
        {
            get
            {
                CheckAttributes("SelectedLayout");
                // Enum.Parse throws on a null or unknown name; the setter stores the value's enum
                // name.
                return (Layout)Enum.Parse(typeof(Layout), _Attributes.SelectedLayout);
            }
            set
            {
                _Attributes.SelectedLayout = SetAttrribute(_Attributes.SelectedLayout, value.ToString());
            }
        }

        /// <summary>
        /// File names of the schema, parsed on first read by splitting the attribute at unquoted
        /// semicolons. The list stays null when the attribute is null or empty or when parsing
        /// throws, and later reads return the cached list.
        /// </summary>
        public List<string> PossibleSchemata
        {
            get
            {
                if (_PossibleSchemata == null)
                {
                    try
                    {
                        CheckAttributes("PossibleSchemata");
                        if (_Attributes.PossibleSchemata != null && _Attributes.PossibleSchemata != String.Empty)
                        {
                            _PossibleSchemata = new List<string>();
                            string[] strs = this.SplitBySemiColon(_Attributes.PossibleSchemata);
                            foreach (string str in strs)
                            {
                                _PossibleSchemata.Add(str);
                            }
                        }
                    }
                    catch { }
                }
                return _PossibleSchemata;
            }
            set
            {
                // A null value leaves both the cache and the attribute unchanged; otherwise the
                // entries are joined with ';' without quoting, e.g. a.css and b.css become
                // a.css;b.css.
                if (value != null)
                {
                    _PossibleSchemata = value;
                    StringBuilder possibleSchemata = new StringBuilder();
                    for (int i = 0; i < _PossibleSchemata.Count; i++)
                    {
                        possibleSchemata.Append(_PossibleSchemata[i].ToString());
                        if (i < _PossibleSchemata.Count - 1)
                            possibleSchemata.Append(";");
                    }
                    _Attributes.PossibleSchemata = SetAttrribute(_Attributes.PossibleSchemata, possibleSchemata.ToString());
                }
            }
        }

        /// <summary>
        /// Layout values parallel by position to PossibleSchemata, each segment parsed with
        /// Enum.Parse. An unknown name throws inside the try after the list has been created, so
        /// the entries parsed before it stay cached.
        /// </summary>
        public List<Layout> LayoutIdentifiers
        {
            get
            {
                if (_LayoutIdentifiers == null)
                {

                    try
                    {
                        CheckAttributes("LayoutIdentifiers");
                        if (_Attributes.LayoutIdentifiers != null && _Attributes.LayoutIdentifiers != String.Empty)
                        {
                            _LayoutIdentifiers = new List<Layout>();
                            string[] strs = this.SplitBySemiColon(_Attributes.LayoutIdentifiers);
                            foreach (string str in strs)
                            {
                                _LayoutIdentifiers.Add((Layout)Enum.Parse(typeof(Layout), str));
                            }
                        }
                    }
                    catch { }
                }
                return _LayoutIdentifiers;
            }
            set
            {
                // Ignores null; otherwise writes the enum names joined by ';', which the getter
                // parses back into the same values.
                if (value != null)
                {
                    _LayoutIdentifiers = value;
                    StringBuilder layoutIdentifiers = new StringBuilder();
                    for (int i = 0; i < _LayoutIdentifiers.Count; i++)
                    {
                        layoutIdentifiers.Append(_LayoutIdentifiers[i].ToString());
                        if (i < _LayoutIdentifiers.Count - 1)
                            layoutIdentifiers.Append(";");
                    }
                    _Attributes.LayoutIdentifiers = SetAttrribute(_Attributes.LayoutIdentifiers, layoutIdentifiers.ToString());
                }
            }
        }

        public SkinCollection Skins
        {
            get { return _Skins; }
        }

        /// <summary>
        /// The name is the object's TextID, which Clone sets to the clone's directory.
        /// </summary>
        public string Name
        {
            get
            {
                return ISObject.TextID;
            }
            set
            {
                ISObject.TextID = value;
            }
        }

        public TemplateSetForSchemaCollection TemplateSets
        {
            get
            {
                // Created on first access with this schema as its owner.
                if (_TemplateSets == null)
                    _TemplateSets = new TemplateSetForSchemaCollection(_BusinessCore, "TemplateSetForSchemaCollection", this);
                return _TemplateSets;
            }
        }

        [ExchangeAttrs(true, "Schema")]
        public ImageUsageConditionForSchemaCollection ImageUsages
        {
            get
            {
                // Created on first access with this schema as its owner; Clone adds one usage here
                // for each usage of the source schema.
                if (_ImageUsages == null)
                    _ImageUsages = new ImageUsageConditionForSchemaCollection(_BusinessCore, "ImageUsageConditionForSchemaCollection", this);
                return _ImageUsages;
            }
        }

        /// <summary>
        /// Splits at semicolons outside double quotes, where each quote toggles the quoted state
        /// and is dropped. For a;"b;c";d the result is a, b;c and d; a;;b keeps an empty middle
        /// entry, while a trailing semicolon adds no empty entry.
        /// </summary>
        private string[] SplitBySemiColon(string str)
        {
            ArrayList arrList = new ArrayList();
            ArrayList tempStr;
            tempStr = new ArrayList();
            char[] chars = str.ToCharArray();
            bool quote = false;
            foreach (char ch in chars)
            {
                if (ch.CompareTo('\"') == 0)
                    quote = !quote == true ? true : false;
                else
                    if ((ch.CompareTo(';') == 0) && !quote)
                {
                    arrList.Add(ArrayListToString(tempStr));
                    tempStr.Clear();
                }
                else
                {
                    tempStr.Add(ch);
                }
            }
            // The last segment is added only when it has characters, so an empty input gives an
            // empty array.
            if (tempStr.Count > 0) arrList.Add(ArrayListToString(tempStr));
            return (string[])arrList.ToArray(typeof(String));
        }

        /// <summary>
        /// Concatenates the collected characters into one string.
        /// </summary>
        private string ArrayListToString(ArrayList arrObj)
        {
            StringBuilder arrStr = new StringBuilder();
            for (int i = 0; i < arrObj.Count; i++)
            {
                arrStr.Append(arrObj[i].ToString());
            }
            return arrStr.ToString();
        }

        /// <summary>
        /// Finds the position of the layout whose name equals Property, ignoring case, and reads
        /// the GUID for the file at that same position in PossibleSchemata. Returns an empty string
        /// when no layout matches; LayoutIdentifiers must be non-null.
        /// </summary>
        public override string GetPictureGuid(string Property)
        {
            int index = -1;
            for (int i = 0; i < LayoutIdentifiers.Count; i++)
            {
                if (LayoutIdentifiers[i].ToString().ToLower() == Property.ToLower())
                {
                    index = i;
                    break;
                }
            }
            if (index > -1)
            {
                return ReadGuidFromDB(index);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// The sub-level ID is the string hash of Directory, a slash and the file name, the same
        /// value GetPictureSubLevel returns, and level 4 matches GetPictureLevel. A DBNull result
        /// becomes an empty string, and index must lie within PossibleSchemata.
        /// </summary>
        private string ReadGuidFromDB(int index)
        {
            int id = (Directory + "/" + PossibleSchemata[index]).GetHashCode();
            object guid = _BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text, string.Format("SELECT guidID FROM DSG_SQLFS_File where intSubLevelID ={0} AND intLevelID = 4", id));
            return (guid == System.DBNull.Value) ? string.Empty : System.Convert.ToString(guid);
        }

        /// <summary>
        /// Builds one entry for each file in PossibleSchemata, tagged with the Layout name at the
        /// same position, so LayoutIdentifiers needs at least as many entries. ObjectDef is
        /// Layout\Schemata\ followed by the directory.
        /// </summary>
        public override PictureInfo[] GetPictureInfos()
        {
            PictureInfo[] retVal = new PictureInfo[PossibleSchemata.Count];
            for (int i = 0; i < PossibleSchemata.Count; i++)
            {
                retVal[i] = new PictureInfo();
                retVal[i].Path = PossibleSchemata[i];
                retVal[i].PictureID = ReadGuidFromDB(i);
                retVal[i].Property = LayoutIdentifiers[i].ToString();
                retVal[i].ObjectDef = @"Layout\Schemata\" + Directory;
                retVal[i].ExternalID = ISObject.ExternalID;
                retVal[i].IDISObjectType = ISObject.IDISObjectType;
                retVal[i].PropertyInPath = false;
            }
            return retVal;
        }

        /// <summary>
        /// Every schema picture uses level 4, matching the level in the ReadGuidFromDB query.
        /// </summary>
        public override int GetPictureLevel(string Property)
        {
            return 4;
        }

        /// <summary>
        /// Returns the same hash that ReadGuidFromDB queries with, or int.MinValue when Property
        /// matches no layout or its position has no file in PossibleSchemata.
        /// </summary>
        public override int GetPictureSubLevel(string Property)
        {
            int retVal = int.MinValue;
            int index = -1;
            for (int i = 0; i < LayoutIdentifiers.Count; i++)
            {
                if (LayoutIdentifiers[i].ToString().ToLower() == Property.ToLower())
                {
                    index = i;
                    break;
                }
            }
            if (index > -1)
            {
                if (index < PossibleSchemata.Count)
                    retVal = (Directory + "/" + PossibleSchemata[index]).GetHashCode();
            }
            return retVal;
        }

        public override int GetPictureType(string Property)
        {
            return 0;
        }

        /// <summary>
        /// Thumbnails are disabled for every schema picture.
        /// </summary>
        public override bool ThumbIsDisabled(string property)
        {
            return true;
        }

        /// <summary>
        /// Key of the original schema; the setter is internal, and the OriginalSchema setter keeps
        /// it in step with the instance.
        /// </summary>
        public int IDOriginalSchema
        {
            get
            {
                CheckAttributes("IDOriginalSchema");
                return _Attributes.IDOriginalSchema;
            }
            internal set
            {
                _Attributes.IDOriginalSchema = SetAttrribute(_Attributes.IDOriginalSchema, value);
            }
        }

        public Schema OriginalSchema
        {
            get
            {
                // Resolved through GetPropertyValue from the cached instance and IDOriginalSchema,
                // and the result is cached back.
                return _OriginalSchema = (Schema)GetPropertyValue("OriginalSchema", _OriginalSchema, IDOriginalSchema);
            }
            set
            {
                // Stores the instance and writes its IDSchema, or Int32.MinValue for null, into
                // the attribute key.
                _OriginalSchema = (Schema)SetProperty(_OriginalSchema, value, ref _Attributes.IDOriginalSchema, ((value != null) ? value.IDSchema : Int32.MinValue));
            }
        }

        /// <summary>
        /// Per-layout flags as semicolon-joined text; the InsertedCssEnabled setter writes it.
        /// </summary>
        public string InsertedCss
        {
            get
            {
                CheckAttributes("InsertedCss");
                return _Attributes.InsertedCss;
            }
            internal set
            {
                _Attributes.InsertedCss = SetAttrribute(_Attributes.InsertedCss, value);
            }
        }

        /// <summary>
        /// Per-layout flags parallel to LayoutIdentifiers, parsed from InsertedCss with
        /// XmlFormatter.BoolParse and cached. When InsertedCss is null or empty, or parsing throws,
        /// the list holds one false per layout, e.g. three layouts give false, false, false.
        /// </summary>
        public List<bool> InsertedCssEnabled 
        {
            get
            {
                if (_InsertedCssEnabled == null)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(InsertedCss))
                        {
                            _InsertedCssEnabled = new List<bool>();
                            string[] strs = this.SplitBySemiColon(InsertedCss);
                            foreach (string str in strs)
                            {
                                bool curr;
                                curr = (bool)XmlFormatter.BoolParse(str);
                                _InsertedCssEnabled.Add(curr);
                            }
                        }
                        else
                        {
                            _InsertedCssEnabled = new List<bool>();
                            _InsertedCssEnabled.AddRange(new bool[this.LayoutIdentifiers.Count]);
                        }
                    }
                    catch { 
                        _InsertedCssEnabled = new List<bool>();
                        _InsertedCssEnabled.AddRange(new bool[this.LayoutIdentifiers.Count]);
                    }
                }
                return _InsertedCssEnabled;
            }
            set
            {
                // Ignores null; otherwise formats each flag with XmlFormatter.Format, joins them
                // with ';' and stores the result through InsertedCss, so the cache and the
                // attribute agree.
                if (value != null)
                {
                    _InsertedCssEnabled = value;
                    StringBuilder inserted = new StringBuilder();
                    for (int i = 0; i < _InsertedCssEnabled.Count; i++)
                    {
                        inserted.Append(XmlFormatter.Format(_InsertedCssEnabled[i]));
                        if (i < _InsertedCssEnabled.Count - 1)
                            inserted.Append(";");
                    }
                    InsertedCss = inserted.ToString();
                }
            }
        }

        /// <summary>
        /// Built-in schemas use the inserted CSS for every layout. Otherwise the flag at the
        /// layout's position decides, and a layout without a flag gets ISObject.BuiltIn, which is
        /// false at that point.
        /// </summary>
        public bool IsInsertedLayoutCss(Layout l)
        {
            if (this.ISObject.BuiltIn)
                return true;
            int index = LayoutIdentifiers.IndexOf(l);
            if (index < InsertedCssEnabled.Count && index > -1)
            {
                return InsertedCssEnabled[index];
            }
            else
                return ISObject.BuiltIn;
        }

        /// <summary>
        /// When no original is set, the schema with a fixed external ID in nest 1 is loaded and
        /// assigned, which also sets IDOriginalSchema. Returns the original's directory, a slash
        /// and the file at the layout's position, or an empty string when that position has no
        /// file.
        /// </summary>
        public string GetOriginalCssFile(Layout l)
        {
            if (OriginalSchema == null)
                OriginalSchema = new Schema(_BusinessCore, "c6fe416f3d7548819df1451cb4f93db8", 1, true);
            int index = OriginalSchema.LayoutIdentifiers.IndexOf(l);
            if (index < OriginalSchema.PossibleSchemata.Count && index > -1)
            {
                return OriginalSchema.Directory + @"/" + OriginalSchema.PossibleSchemata[index];
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Does nothing; schema picture GUIDs are read from the file table by ReadGuidFromDB.
        /// </summary>
        public override void SetPictureGuid(string Property, string guid)
        {
        }
   }
}
