/*
 * Locates MonS3.ini next to the given application path, loads it, and lazily reads DATAROOT from
 * its [Directory] section.
 */
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.MoneyConnectors
{
  class MoneyIniFileHelper : IniFileHelper
  {


    string _dataRoot = null;

    public MoneyIniFileHelper(string appPath)
    {
      if (!string.IsNullOrEmpty(appPath))
      {
        // For example, C:\Money\MonS3.exe resolves to C:\Money\MonS3.ini; a missing file throws
        // instead of loading.
        var path = System.IO.Path.GetDirectoryName(appPath);
        var inifile = System.IO.Path.Combine(path, "MonS3.ini");

        if (!System.IO.File.Exists(inifile))
          throw new System.IO.FileNotFoundException(string.Format("Ini soubor Money nebyl na cestě {0} nalezen.", inifile));

        Load(inifile);
      }
      else
        throw new DataConnectorConfigurationException("Není nastavena cesta k Money S3!");
    }

    public string DataRoot
    {
      get
      {
        // Cached after the first lookup.
        if (_dataRoot == null)
          _dataRoot = this["[Directory]"]["DATAROOT"];

        return _dataRoot;
      }
    }

   
  }
}
