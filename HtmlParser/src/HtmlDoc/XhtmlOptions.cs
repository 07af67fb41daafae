/*
 * Holds the switches for XHTML output and works out a host from a base address. Setting BaseDomain
 * also sets Host and HostDifferBaseDomain, so those two always match the last value assigned.
 */
using System;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class XhtmlOptions
    {
        public bool IncludeXmlDeclaration = false;
        public bool IncludeDoctype = false;
        public bool AddAltToImg = true;
        public bool OmitUnopenedClosingTags = true;
        public bool ReplaceOldFormattingTags = true;
        public bool RemoveInvalidTags = true;
        public bool RemoveImgBorder = true;
        public bool RemoveImgName = true;
        public bool RemovePAlign = true;
        public bool RemoveTarget = true;
        public bool RemoveInvalidAttributes = true;
        public bool UseInlineStyles = true;
        bool hostDifferBaseDomain = false;
        public bool RemoveBaseDomain = false;

        private string baseDomain = String.Empty;
        private string host = string.Empty;

        public string BaseDomain
        {
            get { return baseDomain; }
            set
            {
                baseDomain = value;
                try
                {
                    Uri uri = new Uri(this.baseDomain);
                    // Host keeps only the scheme and authority, so any path or query in the base
                    // address is dropped.
                    this.host = string.Format("{0}://{1}", uri.Scheme, uri.Authority);
                }
                catch
                {
                    // A value that does not parse as an absolute URI is used unchanged as the
                    // host, so the flag below ends up false.
                    this.host = baseDomain;
                }
                // The comparison is exact, so a base address that adds only a trailing slash to
                // its host already sets the flag.
                this.HostDifferBaseDomain = this.baseDomain != this.host;
            }
        }

        public bool HostDifferBaseDomain
        {
            get { return hostDifferBaseDomain; }
            private set { hostDifferBaseDomain = value; }
        }

        public string Host
        {
            get { return host; }
        }
    }
}
