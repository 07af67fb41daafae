/*
 * Business object for an image identifier whose images are chosen per schema of the active skin
 * and per language through image usage conditions. SelectedImage resolves the image for the active
 * language and DefaultImage the one for the default language. Each tries preloaded object data
 * first and otherwise asks ImageUsages. CreateImage, UpdateImage and DeleteImage rewire the usage
 * condition for the current schema and language. Loading by name goes through a cache that maps
 * the name to a primary key, with -1 recording a name the database lacks, and is wrapped in start
 * and finish log actions.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Implements functionality for working with ImageIdentifiers.
    /// </summary>
    public class ImageIdentifierAttributes : BaseAttributes
    {
        /// <summary>
        /// Int32.MinValue marks an unset key and an unset priority; GetPrimaryKey returns
        /// IDImageIdentifier as it is, so a new object reports Int32.MinValue.
        /// </summary>
        public int IDImageIdentifier = Int32.MinValue;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public int Priority = Int32.MinValue;

        #region public override int GetPrimaryKey()
        public override int GetPrimaryKey()
        {
            return IDImageIdentifier;
        }
        #endregion

        #region public override void SetPrimaryKey(int Value)
        public override void SetPrimaryKey(int Value)
        {
            IDImageIdentifier = Value;
        }
        #endregion
    }

    /// <summary>
    /// Implements functionality for working with ImageIdentifiers.
    /// </summary>
    public class ImageIdentifier : BaseBusinessObject
    {
        /// <summary>
        /// Set by LogStartAction and read by LogFinishAction, so the two calls must pair on the
        /// same instance; lastMessageID ties the finish to the action started last.
        /// </summary>
        private Quaretix.InShop.Misc.Logging.LogObject logObject;
        private Guid lastMessageID;

        #region Child collections

        /// <summary>
        /// Both collections are created on the first read of AllImages or ImageUsages, with this
        /// identifier as owner.
        /// </summary>
        private ImageForIdentifierCollection _AllImages;
        private ImageUsageConditionForIdentifierCollection _ImageUsages;
        #endregion Child collections

        private ImageIdentifierAttributes _Attributes = new ImageIdentifierAttributes();

        #region public ImageIdentifier(BusinessCore inBusinessCore, int PrimaryKey)
        /// <summary>
        /// Class constructor with informations
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="PrimaryKey">Primary key from database.</param>
        public ImageIdentifier(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        #endregion
        #region public ImageIdentifier(BusinessCore inBusinessCore, ObjectData Data, string Property)
        /// <summary>
        /// Class constructor with informations
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="Data">Instance of ObjectData. ObjectData is object containig all DataSets corresponding to BusinessObject.</param>
        /// <param name="Property">Name of containing BusinessObject. If is empty string, object is at first level.</param>
        public ImageIdentifier(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        #endregion
        #region public ImageIdentifier(BusinessCore inBusinessCore)
        /// <summary>
        /// Class constructor creating new object.
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        public ImageIdentifier(BusinessCore inBusinessCore) : base(inBusinessCore) { }
        #endregion
        
        #region public ImageIdentifier(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
        /// <summary>
        /// ImageIdentifier class constructor
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="propertyInfos">Binding informations of BusiensObject.</param>
        /// <param name="KeyObjects">Array of BusinessObject.</param>
        public ImageIdentifier(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
        #endregion

        #region public ImageIdentifier(BusinessCore inBusinessCore, string ImageIdentName)
        /// <summary>
        /// ImageIdentifier class constructor by ImageIdentName
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="ImageIdentName">Image Identifier name.</param>
        public ImageIdentifier(BusinessCore inBusinessCore, string ImageIdentName)
        {
            // This constructor chains to no base constructor with arguments, so the business core
            // is assigned here. LoadByImageIdentName needs it for the cache, the procedure call
            // and its exceptions.
            _BusinessCore = inBusinessCore;
            LoadByImageIdentName(ImageIdentName);
        }
        #endregion
        
        #region protected override BaseAttributes Attributes { get { return _Attributes; } }
        protected override BaseAttributes Attributes { get { return _Attributes; } }
        #endregion

        #region protected override void SaveAttrs(bool CheckVersion)
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }
        #endregion

        #region SelectedImage access logic

        /// <summary>
        /// _SelectedImage caches the lookup and SelectedImageLoaded records that a lookup ran, so a
        /// null result is not looked up again. The setter and DeleteImage change _SelectedImage but
        /// never clear the flag.
        /// </summary>
        private Image _SelectedImage = null;
        bool SelectedImageLoaded = false;

        /// <summary>
        /// No Save is called here. The new image, its usage condition for the active language and
        /// the active skin's schema, and its entry in AllImages are only attached in memory.
        /// </summary>
        public void CreateImage()
        {
            // Assigning through the setter first means the getter later returns this image without
            // a lookup.
            this.SelectedImage = new Image(_BusinessCore);
            ImageUsageCondition iuc = new ImageUsageCondition(_BusinessCore);
            iuc.Image = SelectedImage;
            iuc.ImageIdentifier = this;
            iuc.Language = this._BusinessCore.ActiveLanguage;
            iuc.Schema = ((Skin)_BusinessCore.ActiveSkin).Schema;
            SelectedImage.ImageUsages.Add(iuc);
            
            this.AllImages.Add(SelectedImage);
        
        }
        /// <summary>
        /// The old image loses only its usage for the current schema and language, and it is saved
        /// at once. The usage for newImage is attached, but newImage is not saved here. newImage
        /// must not be null, since its ImageUsages is read.
        /// </summary>
        public void UpdateImage(Image newImage)
        {
            //Delete existing usage and save old image

            if (SelectedImage != null)
            {
                // A null result means the old image has no usage for this schema and language, so
                // nothing is removed or saved.
                ImageUsageCondition iuc = SelectedImage.ImageUsages.GetUsageBySchemaAndLang(((Skin)_BusinessCore.ActiveSkin).Schema, _BusinessCore.ActiveLanguage);

                if (iuc != null)
                {
                    SelectedImage.ImageUsages.Remove(iuc);
                    SelectedImage.Save();
                }
            }
            
            //Create usage for new image

            ImageUsageCondition newImageUsage = new ImageUsageCondition(_BusinessCore);
            newImageUsage.ImageIdentifier = this;
            newImageUsage.Language = this._BusinessCore.ActiveLanguage;
            newImageUsage.Schema = ((Skin)_BusinessCore.ActiveSkin).Schema;
            newImageUsage.Image = newImage;
            newImage.ImageUsages.Add(newImageUsage);

            // The old image leaves AllImages even when it still has usages for other schemas or
            // languages.
            AllImages.Remove(SelectedImage);
            AllImages.Add(newImage);
            SelectedImage = newImage;
        }
        /// <summary>
        /// Removes only the usage for the active skin's schema and language, then saves the image,
        /// which stays in AllImages. Because SelectedImageLoaded stays set, SelectedImage returns
        /// null afterwards without a new lookup.
        /// </summary>
        public void DeleteImage()
        {
            if (SelectedImage != null)
            {
                ImageUsageCondition iuc = SelectedImage.ImageUsages.GetUsageBySchemaAndLang(((Skin)_BusinessCore.ActiveSkin).Schema, _BusinessCore.ActiveLanguage);

                if (iuc != null)
                {
                    SelectedImage.ImageUsages.Remove(iuc);
                    SelectedImage.PrepareForUpdate();
                    SelectedImage.Save();
                }
            }
            SelectedImage = null;
        }
        /// <summary>
        /// Throws EActiveLanguageNotSet when the business core has no active language, and does
        /// nothing when an image is already cached; the lookup reads ActiveLanguage directly.
        /// </summary>
        private void SetSelectedImage(Language language)
        {
            if (this._BusinessCore.ActiveLanguage != null)
            {
                if (this._SelectedImage == null)
                {
                    // The data path is prefixed with this object's property path when it is
                    // nested. With a path of "Logo" the key becomes "Logo.SelectedImage"; with an
                    // empty path it is just "SelectedImage".
                    string propertyName = this.GetThisPropertyName();
                    propertyName = propertyName == string.Empty ? "SelectedImage" : propertyName + ".SelectedImage";

                    // Preloaded object data wins over the usage lookup. If an entry for the path
                    // exists, the image is built from it, or left null when the entry holds no
                    // image.
                    if (this.IsExistsPropertyObjectData(propertyName))
                    {
                        if (BaseBusinessObject.BusinessObjectIsNotNull(this._ObjectData, typeof(Image), this._BusinessCore, propertyName))
                            this._SelectedImage = new Image(this._BusinessCore, this._ObjectData, propertyName);
                        else
                            this._SelectedImage = null;
                    }
                    else
                    {
                        // EObjectNotInserted and EdbItmNotExists from the lookup both mean no
                        // image is available, so the result becomes null instead of an exception.
                        try
                        {
                            this._SelectedImage = this.ImageUsages.GetImageBySchemaAndLang(((Skin)_BusinessCore.ActiveSkin).Schema, this._BusinessCore.ActiveLanguage);
                        }
                        catch (EObjectNotInserted)
                        {
                            this._SelectedImage = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            this._SelectedImage = null;
                        }
                    }
                }
            }
            else
                throw new EActiveLanguageNotSet();
        }
        /// <summary>
        /// Only the first read with an empty cache runs the lookup, and the flag is set after it.
        /// An exception from SetSelectedImage therefore leaves the flag unset, and the next read
        /// tries again.
        /// </summary>
        public Image SelectedImage { get {
            if (this._SelectedImage == null && !SelectedImageLoaded)
            {
                SetSelectedImage(_BusinessCore.ActiveLanguage);
                SelectedImageLoaded = true;
            }
            return _SelectedImage;
        } set { this._SelectedImage = value; } }
        #endregion


        #region DefaultImage access logic (inner image)

        private Image _DefaultImage = null;

        /// <summary>
        /// Read-only and without a loaded flag, so when no default image exists every read repeats
        /// the lookup.
        /// </summary>
        public Image DefaultImage
        {
            get
            {
                if (this._DefaultImage == null)
                    this.SetDefaultImage(this._BusinessCore.GetDefaultLanguage());

                return _DefaultImage;
            }
        }
        private void SetDefaultImage(Language language)
        {
            // Throws EActiveLanguageNotSet when the business core returns no default language.
            if (this._BusinessCore.GetDefaultLanguage() != null)
            {
                if (this._DefaultImage == null)
                {
                    string propertyName = this.GetThisPropertyName();
                    // Same path rule as for SelectedImage, ending in "DefaultImage".
                    propertyName = propertyName == string.Empty ? "DefaultImage" : propertyName + ".DefaultImage";

                    if (this.IsExistsPropertyObjectData(propertyName))
                    {
                        if (BaseBusinessObject.BusinessObjectIsNotNull(this._ObjectData, typeof(Image), this._BusinessCore, propertyName))
                            this._DefaultImage = new Image(this._BusinessCore, this._ObjectData, propertyName);
                        else
                            this._DefaultImage = null;
                    }
                    else
                    {
                        try
                        {
                            // The schema still comes from the active skin; only the language
                            // differs from SetSelectedImage.
                            this._DefaultImage = this.ImageUsages.GetImageBySchemaAndLang(((Skin)_BusinessCore.ActiveSkin).Schema, this._BusinessCore.GetDefaultLanguage());

                        }
                        catch (EObjectNotInserted)
                        {
                            this._DefaultImage = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            this._DefaultImage = null;
                        }
                    }
                }
            }
            else
                throw new EActiveLanguageNotSet();
        }
        #endregion
        #region protected void LoadByImageIdentName(string ImageIdentName)
        /// <summary>
        /// The cached key decides the path. -1 means the name is known to be missing and throws
        /// without a database call. Int32.MinValue means a cache miss, so the name is read through
        /// the procedure configured as "ImageIdentName". Any other value loads by primary key.
        /// LogFinishAction runs only when no exception is thrown.
        /// </summary>
        protected void LoadByImageIdentName(string ImageIdentName)
        {
            this.LogStartAction(this.GetType().Name, ImageIdentName, string.Empty);

            RESULT_STATE result;
            int iPk = LoadPrimaryKeyForImageIdentNameFromCache(ImageIdentName);
            if (iPk == -1)
            {
                throw _BusinessCore.GetExceptionByResult(RESULT_STATE.DBITEMNOTEXISTS);
            }
            else
            if (iPk == Int32.MinValue)
            {
                BaseData inAndOutParams = base.AssignDataToMicroCore();
                Quaretix.InShop.MicroCore.LayoutModule LayoutModule = new Quaretix.InShop.MicroCore.LayoutModule(_BusinessCore.MicroCore);
                BusinessLayer.BusinessConfig.SimpleProcedure proc = base.GetProcedure("ImageIdentName");
                result = LayoutModule.ReadImageIdentByName(ImageIdentName, ref inAndOutParams, proc.SqlName);
                if (result == RESULT_STATE.FINISHED)
                {
                    inAndOutParams.Data.Tables = proc.MappedTables;
                    _Prefix = GetDataPrefix(inAndOutParams);
                    // The primary key is set before SavePrimaryKeyForImageIdentNameToCache because
                    // that overload caches Attributes.GetPrimaryKey(); in the other order the
                    // previous key would be cached.
                    base.SetPrimaryKey(inAndOutParams.Data);
                    SavePrimaryKeyForImageIdentNameToCache(ImageIdentName);
                    SaveDataToCache(inAndOutParams.Data);
                }
                else
                {
                    // A missing name is cached as -1, so later loads of that name fail from the
                    // cache for 20 minutes without querying; other failures are not cached.
                    if (result == RESULT_STATE.DBITEMNOTEXISTS)
                    {
                        SavePrimaryKeyForImageIdentNameToCache(ImageIdentName, -1);
                    }
                    throw _BusinessCore.GetExceptionByResult(result);
                }
            }
            else
                base.LoadByPrimaryKey(iPk);
            this.LogFinishAction();
        }
        #endregion
        #region protected void SavePrimaryKeyForImageIdentNameToCache(string ImageIdentName)
        /// <summary>
        /// The cache group is the runtime type name in upper case inside a fixed pattern; for this
        /// class it is "$$__QUARETIX.INSHOP.LAYOUTMODULE.IMAGEIDENTIFIER_ByImageIdentName_&amp;_".
        /// The name is the key and id the value, and the entry expires 20 minutes after it is
        /// added.
        /// </summary>
        protected void SavePrimaryKeyForImageIdentNameToCache(string ImageIdentName, int id)
        {
            string thisType = base.GetType().ToString().ToUpper();
            thisType = string.Format("$$__{0}_ByImageIdentName_&_", thisType);
            _BusinessCore.Cache.Add(thisType, ImageIdentName, id, 0, 0, 0, 0, 0, 3, System.DateTime.Now.AddMinutes(20));
        }
        /// <summary>
        /// Caches the current primary key, so it must run after the key has been set.
        /// </summary>
        protected void SavePrimaryKeyForImageIdentNameToCache(string ImageIdentName)
        {
            SavePrimaryKeyForImageIdentNameToCache(ImageIdentName, Attributes.GetPrimaryKey());
        }
        #endregion
        #region protected int LoadPrimaryKeyForImageIdentNameFromCache(string ImageIdentName)
        /// <summary>
        /// Returns the cached int, or Int32.MinValue when nothing is cached or the entry is not an
        /// int. LoadByImageIdentName treats Int32.MinValue as a miss and -1 as a known missing
        /// name.
        /// </summary>
        protected int LoadPrimaryKeyForImageIdentNameFromCache(string ImageIdentName)
        {
            string thisType = base.GetType().ToString().ToUpper();
            thisType = string.Format("$$__{0}_ByImageIdentName_&_", thisType);
            object pk = _BusinessCore.Cache.Get(thisType, ImageIdentName, 0, 0, 0, 0, 0);
            if (pk != null && pk is int)
                return (int)pk;
            else
                return Int32.MinValue;
        }
        #endregion

        /// <summary>
        /// Takes the log module from the business core on each call; without one, both this and
        /// LogFinishAction do nothing. The type name is logged as the message and the image name as
        /// the parameters, with empty SQL text.
        /// </summary>
        private void LogStartAction(string message, string parameters, string sqlquery)
        {
            this.logObject = this._BusinessCore.LogModule;
            if (this.logObject != null)
                this.lastMessageID = this.logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.MicroCore, (int)Quaretix.InShop.Misc.Logging.LogPriority.ProcessingDataBase,
                                sqlquery, string.Empty, string.Empty, message, parameters));
        }

        private void LogFinishAction()
        {
            if (this.logObject != null)
                this.logObject.FinishAction(this.lastMessageID);
        }



        #region public int IDImageIdentifier { get {...} }
        /// <summary>
        /// Identifier of ImageIdentifier in database.
        /// </summary>
        public int IDImageIdentifier
        {
            get
            {
                this.CheckAttributes("IDImageIdentifier");
                return _Attributes.IDImageIdentifier;
            }
        }        
        #endregion

        #region public string Name { get { return _Attributes.Name; } set { _Attributes.Name = this.SetAttrribute(_Attributes.Name, value); } }
        /// <summary>
        /// Name of ImageIdentifier.
        /// </summary>
        public string Name
        {
            get
            {
                this.CheckAttributes("Name");
                return _Attributes.Name;
            }
            set { _Attributes.Name = this.SetAttrribute(_Attributes.Name, value); }
        }
        #endregion

        #region public string Description { get { return _Attributes.Description; } set { _Attributes.Description = this.SetAttrribute(_Attributes.Description, value); } }
        /// <summary>
        /// Description of ImageIdentifier.
        /// </summary>
        public string Description
        {
            get
            {
                this.CheckAttributes("Description");
                return _Attributes.Description;
            }
            set { _Attributes.Description = this.SetAttrribute(_Attributes.Description, value); }
        }
        #endregion

        #region public int Priority { get { return _Attributes.Priority; } set { _Attributes.Priority = this.SetAttrribute(_Attributes.Priority, value); } }
        /// <summary>
        /// Priority of ImageIdentifier.
        /// </summary>
        public int Priority
        {
            get
            {
                this.CheckAttributes("Priority");
                return _Attributes.Priority;
            }
            set { _Attributes.Priority = this.SetAttrribute(_Attributes.Priority, value); }
        }
        #endregion
        #region COLLECTION ACCESS
        #region public ImageUsageConditionForIdentifierCollection ImageUsages { get {...} }
        /// <summary>
        /// 1:N collection of ImageUsageConditions.
        /// </summary>
        public ImageUsageConditionForIdentifierCollection ImageUsages { get
        {
            if (_ImageUsages == null)
                _ImageUsages = new ImageUsageConditionForIdentifierCollection(_BusinessCore, "ImageUsageConditionForIdentifierCollection", this);
            return _ImageUsages;
        } }
        #endregion

        public ImageForIdentifierCollection AllImages { get
        {
            if (_AllImages == null)
                _AllImages = new ImageForIdentifierCollection(_BusinessCore, "ImageForIdentifierCollection", this);
            return _AllImages;
        } }
        #endregion COLLECTION ACCESS
    }
}
