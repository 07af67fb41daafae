using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Configurations
{
  /// <summary>
  /// Allows you to reconcile the value of the corporate code list (InShopCode) with the value of the code list external system (ExternalCode).         
  /// </summary>
  public class Mapping
  {
    private string _inShopCode;
    private string _externalCode;
    private List<Parameter> _parameters;

    /// <summary>
    /// The InShop item related to the corresponding item in the external system.
    /// </summary>
    [XmlAttribute]
    public string InShopCode
    {
      get { return this._inShopCode; }
      set { this._inShopCode = value; }
    }

    /// <summary>
    /// The item of external system related to the corresponding item in InShop.
    /// </summary>
    [XmlAttribute]
    public string ExternalCode
    {
        get { return this._externalCode; }
        set { this._externalCode = value; }
    }

    /// <summary>
    /// A list of the numeric parameter to resolve complex references to discount. scales
    /// </summary>
    [XmlArray]
    public List<Parameter> Parameters
    {
      get { return this._parameters; }
      set { this._parameters = value; }
    }

    public Mapping()
    {
      // Parameters is never null after construction, so callers can add to it directly.
      this.Parameters = new List<Parameter>();
    }

    /// <summary>
    /// Codes are stored as given, without trimming or validation.
    /// </summary>
    public Mapping(string inShopCode, string externalCode)
      : this()
    {
      this.InShopCode = inShopCode;
      this.ExternalCode = externalCode;
    }

  }
}
