/*
 * Lists the watermark logo pictures defined in the watermarking settings section. The BASIC
 * subsection switches the whole feature on or off. The FULL, THUMB and SMALL subsections then each
 * add at most one picture, in that order, when they are enabled, use a logo, and name both a logo
 * ID and a file name. The resulting PictureInfo records point back to this section through its
 * unique ID and object type.
 */
using System.Collections.Generic;
using System.IO;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// This class represents global settings section for Watermarking section.
    /// </summary>
    internal class WatermarkingSection : BaseSectionWithPictures
    {
        public WatermarkingSection(GlobalSettSection section)
            : base(section)
        {
        }

        public override PictureInfo[] GetPictureInfos()
        {
            // BASIC's Enabled setting defaults to false, so a missing BASIC subsection or missing
            // setting yields no pictures.
            bool enabled = false;

            GlobalSettSubSection subSection = _section.FindSubSection("BASIC");
            if (subSection != null)
            {
                enabled = this.asBool(subSection.GetSettValue("Enabled", enabled), enabled);
            }

            if (!enabled) //pokud jsou watermarky  vypnuty, zadny obrazek
                return new PictureInfo[0];

            //postupne zjistim zda nejaka z podsekci ma definovany Watermark (ze predchozi kontrole u detailnich sekci nevime)
            //pokud ano, vratime jeho info
            List<PictureInfo> infos = new List<PictureInfo>();

            subSection = _section.FindSubSection("FULL");
            PictureInfo inf;
            if (subSection != null)
            {
                inf = getPictureInfo(subSection);
                if (inf != null)
                    infos.Add(inf);
            }

            subSection = _section.FindSubSection("THUMB");
            if (subSection != null)
            {
                inf = getPictureInfo(subSection);
                if (inf != null)
                    infos.Add(inf);
            }

            subSection = _section.FindSubSection("SMALL");
            if (subSection != null)
            {
                inf = getPictureInfo(subSection);
                if (inf != null)
                    infos.Add(inf);
            }

            return infos.ToArray();
        }

        private PictureInfo getPictureInfo(GlobalSettSubSection subsection)
        {
            // A detail subsection is enabled by default but uses a logo only when UseLogo is set;
            // values such as "1" or "True" both count, through asBool.
            bool enabled = this.asBool(subsection.GetSettValue("Enabled", true), true);
            bool useLogo = this.asBool(subsection.GetSettValue("UseLogo", false), false);
            if (enabled && useLogo)
            {
                string guid = (string)subsection.GetSettValue("LogoID", string.Empty);
                string fileName = (string)subsection.GetSettValue("LogoFileName", string.Empty);
                // Both the GUID and the file name must be non-empty; if either is missing the
                // result is null and the subsection is skipped.
                if (!string.IsNullOrEmpty(guid) && !string.IsNullOrEmpty(fileName))
                {
                    PictureInfo pi = new PictureInfo();
                    pi.ExternalID = _section.UniqueID;
                    pi.IDISObjectType = _section.ISObject.IDISObjectType;
                    pi.PictureID = guid;
                    pi.Property = subsection.SubSectionCode;
                    pi.ObjectDef = "Catalogue\\Watermarking";
                    // Only the file name is kept, so "logos\\mark.png" becomes "mark.png".
                    pi.Path = Path.GetFileName(fileName);
                    pi.PropertyInPath = false;
                    return pi;
                }
            }

            return null;
        }
    }
}
