/*
 * Holds an at-rule as three separate strings (name, raw data and block data), with a copy
 * constructor that takes all three from another rule.
 */
namespace Quaretix.InShop.Designer.DesignerUtilities 
{
  public class BaseAtRule 
  {
    private string name;
    private string rawData;
    private string blockData;

    /// <summary>
    /// The source rule must not be null, since its three properties are read directly.
    /// </summary>
    public BaseAtRule(BaseAtRule rule)
    {
      this.Name = rule.Name;
      this.RawData = rule.RawData;
      this.BlockData = rule.BlockData;
    }

    public BaseAtRule()
    {
    }

    public string Name
    {
      get { return this.name; }
      set { this.name = value; }
    }
    
    public string RawData
    {
      get { return this.rawData; }
      set { this.rawData = value; }
    }

    public string BlockData
    {
      get { return this.blockData; }
      set { this.blockData = value; }
    }

  }
}
