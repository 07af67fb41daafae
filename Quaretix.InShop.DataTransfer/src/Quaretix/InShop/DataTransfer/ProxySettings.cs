/*
 * Holds proxy settings for web and FTP connections and turns them into IWebProxy objects. WWWProxy
 * and FTPProxy build their proxy through GetProxy on first read and cache it; the setters don't
 * clear that cache, so after changing settings RebuildWWWProxy or RebuildFTPProxy must be called
 * for the change to apply. GetProxy first picks the proxy from ProxyMode, then attaches
 * credentials from ProxyCredentialsMode.
 */
using System;
using System.Net;

namespace Quaretix.InShop.DataTransfer
{

 public class ProxySettings
 {
  public ProxyModeEnum ProxyMode
  {
   get { return _ProxyMode; }
   set { _ProxyMode = value; }
  }

  public ProxyCredentialsModeEnum ProxyCredentialsMode
  {
   get { return _ProxyCredentialsMode; }
   set { _ProxyCredentialsMode = value; }
  }

  public string WwwProxyHost
  {
   get { return _WwwProxyHost; }
   set { _WwwProxyHost = value; }
  }

  public int WwwProxyPort
  {
   get { return _WwwProxyPort; }
   set { _WwwProxyPort = value; }
  }

  public string FtpProxyHost
  {
   get { return _FtpProxyHost; }
   set { _FtpProxyHost = value; }
  }

  public int FtpProxyPort
  {
   get { return _FtpProxyPort; }
   set { _FtpProxyPort = value; }
  }

  public string ProxyUsername
  {
   get { return _ProxyUsername; }
   set { _ProxyUsername = value; }
  }

  public string ProxyPassword
  {
   get { return _ProxyPassword; }
   set { _ProxyPassword = value; }
  }

  public string ProxyDomain
  {
   get { return _ProxyDomain; }
   set { _ProxyDomain = value; }
  }

  public bool FtpProxyEnabled
  {
   get { return _FtpProxyEnabled; }
   set { _FtpProxyEnabled = value; }
  }

  public IWebProxy WWWProxy
  {
   get
   {
    if (!_WWWProxyBuilded)
     RebuildWWWProxy();
    return _WWWProxy;
   }
  }
  public IWebProxy FTPProxy
  {
   get
   {
    if (!_FTPProxyBuilded)
     RebuildFTPProxy();
    return _FTPProxy;
   }
  }

  public void RebuildWWWProxy()
  {
   _WWWProxy = GetProxy(false);
   _WWWProxyBuilded = true;
  }
  public void RebuildFTPProxy()
  {
   _FTPProxy = GetProxy(true);
   _FTPProxyBuilded = true;
  }

  /// <summary>
  /// With SystemDefault, web traffic uses WebRequest.DefaultWebProxy and FTP uses it only when
  /// FtpProxyEnabled is set, otherwise the empty proxy; FtpProxyEnabled is read in no other mode.
  /// Custom takes the host and port of the protocol, e.g. FTP host "proxy" with the port left at 21
  /// gives proxy:21, and falls back to the empty proxy when the host is null or empty.
  /// </summary>
  private IWebProxy GetProxy(bool forFTP)
  {
   IWebProxy proxy;
   switch (_ProxyMode)
   {
    case ProxyModeEnum.SystemDefault: proxy = (!forFTP || _FtpProxyEnabled) ? WebRequest.DefaultWebProxy : GlobalProxySelection.GetEmptyWebProxy(); break;
    case ProxyModeEnum.Disable: proxy = GlobalProxySelection.GetEmptyWebProxy(); break;
    case ProxyModeEnum.Custom:
     var host = forFTP ? _FtpProxyHost : _WwwProxyHost;
     var port = forFTP ? _FtpProxyPort : _WwwProxyPort;
     if (string.IsNullOrEmpty(host))
      proxy = GlobalProxySelection.GetEmptyWebProxy();
     else
      proxy = new WebProxy(host, port);
     break;
    default: throw new Exception("Unknown ProxyMode: " + _ProxyMode);
   };

   // Credentials go only on a real proxy: Disable never passes this test, and the empty proxy is
   // recognised by its runtime type name and left without credentials.
   if (
    (_ProxyMode == ProxyModeEnum.SystemDefault || _ProxyMode == ProxyModeEnum.Custom)
    && proxy != null && proxy.GetType().Name != "EmptyWebProxy"
    )
   {
    switch (_ProxyCredentialsMode)
    {
     case ProxyCredentialsModeEnum.DefaultCredentials: proxy.Credentials = CredentialCache.DefaultCredentials; break;
     case ProxyCredentialsModeEnum.NoCredentials: proxy.Credentials = null; break;
     case ProxyCredentialsModeEnum.Custom: proxy.Credentials = new NetworkCredential(_ProxyUsername, _ProxyPassword, _ProxyDomain); break;
     default: throw new Exception("Unknown ProxyCredentialsMode: " + _ProxyCredentialsMode);
    };
   };

   return proxy;
  }

  private ProxyModeEnum _ProxyMode = ProxyModeEnum.SystemDefault;
  private ProxyCredentialsModeEnum _ProxyCredentialsMode = ProxyCredentialsModeEnum.NoCredentials;
  private string _WwwProxyHost;
  private int _WwwProxyPort = 80;
  private string _FtpProxyHost;
  private int _FtpProxyPort = 21;
  private string _ProxyUsername;
  private string _ProxyPassword;
  private string _ProxyDomain;
  private bool _FtpProxyEnabled = true;
  private IWebProxy _WWWProxy;
  private IWebProxy _FTPProxy;
  private bool _WWWProxyBuilded = false;
  private bool _FTPProxyBuilded = false;
 }

}
