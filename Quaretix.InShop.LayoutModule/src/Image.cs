/*
 * Models a stored image record: ImageAttributes holds the persisted column values, and Image
 * exposes them through properties that check attributes on read and route writes through
 * SetAttrribute. The image's usage conditions form a child collection that is created only when
 * first requested. It is saved after the image's own attributes, and it feeds into the save state,
 * so a change in it alone marks the image as updated. The owning schema is resolved from IDSchema
 * on demand. The picture overrides report the image's GUID and path, with a definition path built
 * from the schema's directory.
 */
using System;
using Quaretix.InShop.Misc;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  public class ImageAttributes : ISObjectBaseAttributes
  {
    /// <summary>
    /// IDImage serves as the primary key, so GetPrimaryKey and SetPrimaryKey read and write the
    /// same field.
    /// </summary>
    public override int GetPrimaryKey()
    {
      return IDImage;
    }

    public override void SetPrimaryKey(int Value)
    {
      this.IDImage = Value;
    }

    // Atributy pro ponechani
    public int IDImage = int.MinValue;
    public string Path = string.Empty;
    public int Height = int.MinValue;
    public int Width = int.MinValue;
    public string Guid = string.Empty;
    /// <summary>
    /// int.MinValue is also what the Schema setter stores when the schema is set to null, so here
    /// it means no schema is assigned.
    /// </summary>
    public int IDSchema = int.MinValue;
  }

  public class Image : ISObjectBase
  {
    private ImageUsageConditionForImageCollection _ImageUsages;
    private Schema _Schema;

    private ImageAttributes _Attributes = new ImageAttributes();

    public Image(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
    public Image(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base((int)ISObjectTypeEnum.IMAGE, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
    public Image(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
    public Image(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.IMAGE, inBusinessCore) { }

    protected override BaseAttributes Attributes
    {
      get
      {
        return _Attributes;
      }
    }

    /// <summary>
    /// Base attributes are saved first. The usage collection is saved only if ImageUsages was read
    /// at least once; otherwise the field is still null and the step is skipped.
    /// </summary>
    protected override void SaveAttrs(bool CheckVersion)
    {
      base.SaveAttrs(CheckVersion);
      if (_ImageUsages != null) _ImageUsages.SaveCollection(CheckVersion);
    }

    protected override EnumSaveState GetPropertiesState()
    {
      EnumSaveState SaveState = base.GetPropertiesState();
      // Any reported change in the usage collection forces UPDATED even when the image's own
      // attributes are UNCHANGED. When the collection reports UNCHANGED, the base state stands as
      // it is.
      SaveState = WriteCollectionToSaveInfos(_ImageUsages, "ImageUsages") == EnumSaveState.UNCHANGED ? SaveState : EnumSaveState.UPDATED;
      return SaveState;
    }


    /// <summary>
    /// Has no setter; the value changes only through SetPrimaryKey.
    /// </summary>
    public int IDImage
    {
      get
      {
        CheckAttributes("IDImage");
        return _Attributes.IDImage;
      }
    }

    public int Height
    {
      get
      {
        CheckAttributes("Height");
        return _Attributes.Height;
      }
      set
      {
        _Attributes.Height = SetAttrribute(_Attributes.Height, value);
      }
    }

    public int Width
    {
      get
      {
        CheckAttributes("Width");
        return _Attributes.Width;
      }
      set
      {
        _Attributes.Width = SetAttrribute(_Attributes.Width, value);
      }
    }

    public string Path
    {
      get
      {
        CheckAttributes("Path");
        return _Attributes.Path;
      }
      set
      {
        _Attributes.Path = SetAttrribute(_Attributes.Path, value);
      }
    }
    
    public string Guid
    {
      get
      {
        CheckAttributes("Guid");
        return _Attributes.Guid;
      }
      set
      {
        _Attributes.Guid = SetAttrribute(_Attributes.Guid, value);
      }
    }
    
    public int IDSchema
    { 
      get
      {
        CheckAttributes("IDSchema");
        return _Attributes.IDSchema;
      }
      set
      {
        _Attributes.IDSchema = SetAttrribute(_Attributes.IDSchema, value);
      }
    }

    [ExchangeAttrs(true, "Image")]
    public ImageUsageConditionForImageCollection ImageUsages
    {
      get
      {
        // The collection is created on first access with this image as its owner, and later reads
        // return the same instance.
        if (_ImageUsages == null) _ImageUsages = new ImageUsageConditionForImageCollection(_BusinessCore, "ImageUsageConditionForIdentifierCollection", this);
        return _ImageUsages;
      }
    }

    public Schema Schema
    {
      get
      {
        // The resolved schema is kept in _Schema, so later reads pass the object already loaded.
        return _Schema = (Schema)GetPropertyValue("Schema", _Schema, IDSchema);
      }
      set
      {
        // Keeps IDSchema in step with the assigned schema; assigning null stores Int32.MinValue.
        _Schema = (Schema)SetProperty(_Schema, value, ref _Attributes.IDSchema, value != null ? value.IDSchema : Int32.MinValue);
      }
    }

    #region SyncromanagerInterface
    public override string GetPictureGuid(string Property) { return Guid; }
    /// <summary>
    /// Returns exactly one entry. If Schema.Directory is "Shop", ObjectDef becomes
    /// "Layout\Schemata\Shop"; with no schema it is "Layout\Schemata\".
    /// </summary>
    public override PictureInfo[] GetPictureInfos()
    {
      PictureInfo[] info = new PictureInfo[1];
      info[0] = new PictureInfo();
      info[0].Path = Path;
      info[0].PictureID = Guid;
      info[0].Property = "Images";

      info[0].ObjectDef = @"Layout\Schemata\" + (Schema != null ? Schema.Directory : String.Empty);
      info[0].ExternalID = base.ISObject.ExternalID;
      info[0].IDISObjectType = base.ISObject.IDISObjectType;
      return info;
    }
    public override int GetPictureLevel(string Property)
    {
      return (int)PictureLevel.Schemes;
    }

    public override int GetPictureSubLevel(string Property)
    {
      return (int)PictureSubLevel.Schemes;
    }

    public override int GetPictureType(string Property) { return (int)PictureType.Picture; }
    /// <summary>
    /// Goes through the Guid setter, so the new GUID is written with SetAttrribute.
    /// </summary>
    public override void SetPictureGuid(string Property, string guid) { Guid = guid; }
    public override Boolean ThumbIsDisabled(string property) { return false; }
    #endregion

    /// <summary>
    /// Skupiny obrazku podle priority identifikatoru (LAY_ImageIdentifier.intPriority).
    /// </summary>
    public enum ImagePriorities
    {
      Slideshow = 5,
      Background = 7
    }
  }
}
