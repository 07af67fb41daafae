/*
 * Holds the data transfer settings as get/set properties: data directory, FTP address, login and
 * mode, web address and NestID, plus a ProxySettings object created with the instance and fixed by
 * readonly, so it can be altered but not replaced. Passive FTP mode defaults to on, ZipMaxSize to
 * 5000000 and FtpEnabled to off.
 */
namespace Quaretix.InShop.DataTransfer
{
	public class ConfigTable
	{
  public readonly ProxySettings ProxySettings = new ProxySettings();
  public string DataDir { get { return _DataDir; } set { _DataDir = value; } }
  public string FtpAddress { get { return _FtpAddress; } set { _FtpAddress = value; } }
  public bool PassiveMode { get { return _PassiveMode; } set { _PassiveMode = value; } } private bool _PassiveMode = true;
  public long ZipMaxSize { get { return _ZipMaxSize; } set { _ZipMaxSize = value; } } private long _ZipMaxSize = 5000000;
  public bool FtpEnabled { get { return _FtpEnabled; } set { _FtpEnabled = value; } }
  public string FtpPassword { get { return _FtpPassword; } set { _FtpPassword = value; } }
  public string WWWAddress { get { return _WWWAddress; } set { _WWWAddress = value; } }
  public string FtpUID { get { return _FtpUID; } set { _FtpUID = value; } }
  public string NestID { get { return _NestID; } set { _NestID = value; } }

  private string _DataDir; //data path (import/export directory)
		private string _FtpAddress;
		private bool _FtpEnabled;
		private string _FtpPassword;
		private string _WWWAddress;
		private string _FtpUID;
		private string _NestID;
	}

}
