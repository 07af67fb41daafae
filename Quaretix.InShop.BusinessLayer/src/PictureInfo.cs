using System;
using Quaretix.InShop.MicroCore;
using System.IO;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Picture file reference; the combined path is cached and every setter that feeds it clears
    /// the cache.
    /// </summary>
    public class PictureInfo
    {
        ////////
        // Interni priznak, jestli je vlastnost zaneseny v DB navazane s  cestou k objektu
        private bool _PropertyInPath = true;

        ////////
        // cesta a jmeno souboru, v pripade webPicture cistou url
        private string _Path;
        public string Path
        {
            get { return _Path; }
            set
            {
                _Path = value;
                _FileNameWithPath = null;
            }
        }

        ////////
        // PictureID
        public string PictureID;

        ////////
        // Property the picture belongs to; null by default, which adds no folder to FileNameWithPath
        private string _Property;
        public string Property
        {
            get { return _Property; }
            set
            {
                _Property = value;
                // Property changes only affect the path when it is part of it.
                if (_PropertyInPath)
                    _FileNameWithPath = null;
            }
        }

        ////////
        // Cesta k vlastnostem objektu

        private string _ObjectDef;
        public string ObjectDef
        {
            get { return _ObjectDef; }
            set
            {
                _ObjectDef = value;
                _FileNameWithPath = null;
            }
        }

        public int IDISObjectType;

        public String ExternalID;

        ////////
        // property oznacujici jestli se mají generovat thumby, defaultni hodnota je true
        public bool ThubsEnabled = true;

        ////////
        //  Property oznacujici jestli je vlastnost zaneseny v DB navazane s cestou k objektu
        public bool PropertyInPath
        {
            get { return _PropertyInPath; }
            set
            {
                _PropertyInPath = value;
                _FileNameWithPath = null;
            }
        }

        ////////
        // uchovani datumu a casu zmeny fotky ...

        private DateTime _ChangedOn = DateTime.MinValue;
        public DateTime ChangedOn
        {
            get { return _ChangedOn; }
            set { _ChangedOn = value; }
        }


        ////////
        // uchovani datumu a casu, kdy probehla synchronizace pri posledni zmene synchronizovaneho objektu

        private DateTime _ObjectServerUpdating = DateTime.MinValue;
        public DateTime ObjectServerUpdating
        {
            get { return _ObjectServerUpdating; }
            set { _ObjectServerUpdating = value; }
        }

        ////////
        // Vrati plne sestavenou cestu k souboru

        private string _FileNameWithPath = null;

        public string FileNameWithPath
        {
            get
            {
                // An empty Path is cached as an empty string, so the path is built at most once
                // per change.
                if (_FileNameWithPath != null)
                    return _FileNameWithPath;
                else if (string.IsNullOrEmpty(Path))
                {
                    _FileNameWithPath = string.Empty;

                    return string.Empty;
                }
                else
                {
                    string Res = string.Empty;

                    // Order is ObjectDef, then Property if PropertyInPath, then Path; a rooted
                    // Path makes Path.Combine drop the earlier parts.
                    Res = System.IO.Path.Combine(Res, this._ObjectDef ?? string.Empty);
                    if (_PropertyInPath) Res = System.IO.Path.Combine(Res, this._Property ?? string.Empty);
                    Res = System.IO.Path.Combine(Res, _Path);

                    _FileNameWithPath = Res;

                    return Res;
                }
            }
        }

        ////////
        // vraci jestli se obrazek nachazi na WEBu
        public bool IsWebRef
        {
            get { return this.Path != null && this.Path.StartsWith("http://"); }
        }
    }
}
