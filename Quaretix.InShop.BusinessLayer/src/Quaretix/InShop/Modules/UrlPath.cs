using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// URL helpers of the shop. Virtual paths start with "~/" (the application root); the
    /// application's virtual directory and, for absolute URLs, the scheme and host come from the
    /// current request. Outside a web request the application root is "/" and absolute URLs
    /// cannot be formed, so the application-absolute path is returned instead.
    /// </summary>
    public static class UrlPath
    {
        private static string ApplicationPath
        {
            get
            {
                string appPath = HttpRuntime.AppDomainAppVirtualPath;
                if (string.IsNullOrEmpty(appPath))
                    appPath = "/";
                return appPath;
            }
        }

        private static HttpRequest CurrentRequest
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                    return null;
                try
                {
                    return context.Request;
                }
                catch (HttpException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Joins the parts with single slashes; empty parts are skipped. A leading slash or "~/"
        /// of the first part and a trailing slash of the last part are kept.
        /// Combine("~/layout/", "/schemata", "a.css") gives "~/layout/schemata/a.css".
        /// </summary>
        public static string Combine(params string[] parts)
        {
            StringBuilder sb = new StringBuilder();
            if (parts == null)
                return string.Empty;

            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (string.IsNullOrEmpty(part))
                    continue;

                if (sb.Length == 0)
                {
                    sb.Append(part);
                    continue;
                }

                bool endsWithSlash = sb[sb.Length - 1] == '/';
                bool startsWithSlash = part[0] == '/';
                if (endsWithSlash && startsWithSlash)
                    sb.Append(part, 1, part.Length - 1);
                else if (!endsWithSlash && !startsWithSlash)
                    sb.Append('/').Append(part);
                else
                    sb.Append(part);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Puts exactly one slash between the base and the relative path, without looking at
        /// either any further.
        /// </summary>
        public static string SimpleCombine(string basePath, string relativePath)
        {
            return (basePath ?? string.Empty).TrimEnd('/') + "/" + (relativePath ?? string.Empty).TrimStart('/');
        }

        /// <summary>
        /// "~/x" and app-relative "x" become "/&lt;application&gt;/x"; a path starting with "/" and
        /// an absolute URL are returned as they are.
        /// </summary>
        public static string MakeVirtualPathAppAbsolute(string virtualPath)
        {
            if (string.IsNullOrEmpty(virtualPath))
                return virtualPath;
            if (virtualPath[0] == '/' || StartsHttpProtocol(virtualPath))
                return virtualPath;

            string rest = virtualPath;
            if (rest[0] == '~')
                rest = rest.Substring(1);
            rest = rest.TrimStart('/');

            string appPath = ApplicationPath;
            if (rest.Length == 0)
                return appPath.EndsWith("/") ? appPath : appPath + "/";
            return SimpleCombine(appPath, rest);
        }

        /// <summary>
        /// Scheme, host and port of the current request in front of the application-absolute
        /// form of the path, e.g. "~/scripts/shop.aspx" gives
        /// "http://www.shop.cz/inshop/scripts/shop.aspx".
        /// </summary>
        public static string ResolveAbsoluteUrl(string virtualPath)
        {
            string path = MakeVirtualPathAppAbsolute(virtualPath);
            if (StartsHttpProtocol(path))
                return path;

            HttpRequest request = CurrentRequest;
            if (request == null)
                return path;
            return request.Url.GetLeftPart(UriPartial.Authority) + path;
        }

        /// <summary>
        /// An absolute URL is returned as it is; a virtual or application path gets the scheme
        /// and host of the current request.
        /// </summary>
        public static string GetAbsoluteUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || StartsHttpProtocol(url))
                return url;
            return ResolveAbsoluteUrl(url);
        }

        /// <summary>
        /// Like GetAbsoluteUrl, but on the given domain ("www.shop.cz" or "https://www.shop.cz")
        /// instead of the host of the current request.
        /// </summary>
        public static string GetAbsoluteUrl(string url, string domain)
        {
            if (string.IsNullOrEmpty(domain))
                return GetAbsoluteUrl(url);
            if (string.IsNullOrEmpty(url) || StartsHttpProtocol(url))
                return url;

            string host = StartsHttpProtocol(domain) ? domain : "http://" + domain;
            return host.TrimEnd('/') + MakeVirtualPathAppAbsolute(url);
        }

        public static string UrlEncode(string value)
        {
            return HttpUtility.UrlEncode(value);
        }

        /// <summary>
        /// Decoded parameters of the query part of the URL (after "?", up to "#"); a parameter
        /// without "=" gets an empty value, and a repeated name keeps its last value.
        /// </summary>
        public static Dictionary<string, string> GetQueryParameters(string url)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(url))
                return result;

            int start = url.IndexOf('?');
            if (start < 0)
                return result;
            string query = url.Substring(start + 1);
            int hash = query.IndexOf('#');
            if (hash >= 0)
                query = query.Substring(0, hash);

            foreach (string pair in query.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string item = pair.StartsWith("amp;") ? pair.Substring(4) : pair;
                int eq = item.IndexOf('=');
                if (eq < 0)
                    result[HttpUtility.UrlDecode(item)] = string.Empty;
                else
                    result[HttpUtility.UrlDecode(item.Substring(0, eq))] = HttpUtility.UrlDecode(item.Substring(eq + 1));
            }
            return result;
        }

        /// <summary>
        /// Query string (without "?") of the encoded names and values.
        /// </summary>
        public static string CreateQSFromDictionary(Dictionary<string, string> parameters)
        {
            StringBuilder sb = new StringBuilder();
            if (parameters == null)
                return string.Empty;

            foreach (KeyValuePair<string, string> pair in parameters)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                sb.Append(UrlEncode(pair.Key)).Append('=').Append(UrlEncode(pair.Value ?? string.Empty));
            }
            return sb.ToString();
        }

        /// <summary>
        /// True for a path that is neither rooted ("/x") nor an absolute URL, e.g. "~/x" or "x/y".
        /// </summary>
        public static bool IsRelativeUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            if (url[0] == '/')
                return false;
            return !Uri.IsWellFormedUriString(url, UriKind.Absolute) && !StartsHttpProtocol(url);
        }

        public static bool StartsHttpProtocol(string url)
        {
            if (url == null)
                return false;
            return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// "~/..." form of an absolute URL of this application (same host as the current request
        /// and a path under the application); null for a URL of another site or application.
        /// </summary>
        public static string AbsoluteToVirtual(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                return null;

            HttpRequest request = CurrentRequest;
            if (request != null && string.Compare(uri.Host, request.Url.Host, true) != 0)
                return null;

            string appPath = ApplicationPath.TrimEnd('/') + "/";
            string path = uri.PathAndQuery;
            if (!path.StartsWith(appPath, StringComparison.OrdinalIgnoreCase))
            {
                if (string.Compare(path, appPath.TrimEnd('/'), true) == 0)
                    return "~/";
                return null;
            }
            return "~/" + path.Substring(appPath.Length) + uri.Fragment;
        }
    }
}
