/*
 * Loads an exchange configuration XML and exposes its root element. The file can be reached in
 * three ways: through a master file whose node for the exchange type names it in a Path attribute,
 * directly by path, or as an already loaded document. Load errors of the configuration file are
 * wrapped in ELoadExchangeCfg.
 */
using System;
using System.Xml;
using System.IO;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.DataExchange
{
  public class ExchangeConfig

  {

    private XmlNode _Configuration;
    private string _ExportCfg;

    public ExchangeConfig(string filename, string ExchangeType)
    {
      string DirName = Path.GetDirectoryName(filename);
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.Load(filename);
      XmlNode typeNode = StaticFunctions.GetNode(doc.DocumentElement, ExchangeType);
      if (typeNode == null)
        throw new EExchangeTypeNotFound();
      _ExportCfg = (string)StaticFunctions.GetAttributeValue(typeNode, "Path", typeof(string), string.Empty);
      // A relative Path resolves against the master file's folder: cfg\exchange.xml with Path
      // import.xml gives cfg\import.xml. A missing Path leaves just the folder, and loading that
      // then fails.
      _ExportCfg = Path.Combine(DirName, _ExportCfg);
      LoadExchangeCfg();
    }
    public ExchangeConfig(string filename)
    {
      _ExportCfg = filename;
      LoadExchangeCfg();
    }

    public ExchangeConfig(XmlDocument document)
    {
      LoadExchangeCfg(document);
    }

    public XmlNode Configuration { get { return _Configuration; } }

    private void LoadExchangeCfg(XmlDocument cfgDoc)
    {
      try
      {
        _Configuration = cfgDoc.DocumentElement;
      }
      catch (Exception e) { throw new ELoadExchangeCfg(e); }
    }

    private void LoadExchangeCfg()
    {
      try
      {
        XmlDocument cfgDoc = new XmlDocument();
        cfgDoc.XmlResolver = null;
        cfgDoc.Load(_ExportCfg);
        _Configuration = cfgDoc.DocumentElement;
      }
      catch (Exception e) { throw new ELoadExchangeCfg(e); }
    }

    public string ExportCfg
    {
      get { return _ExportCfg; }
    }

  }
}
