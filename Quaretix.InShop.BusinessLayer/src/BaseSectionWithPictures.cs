/*
 * Maps the picture properties of one global settings section to stored picture GUIDs, levels and
 * types, and leaves derived sections to list their pictures through GetPictureInfos. A property
 * that the section reports as a files property is handed to the section's own picture methods. Any
 * other property is treated as a subsection code, and its GUID lives under that subsection's
 * "LogoID" setting. The asBool helper lets derived classes read loosely typed flag settings.
 */
namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Zakladni trida pro sekce s obrazky (nejen pro watermarkin, ale pro cokoliv) v ramci modulu Orders.
    /// </summary>
    internal abstract class BaseSectionWithPictures : ISectionWithPictures
    {
        protected GlobalSettSection _section = null;
        public abstract PictureInfo[] GetPictureInfos();

        public BaseSectionWithPictures(GlobalSettSection source)
        {
            _section = source;
        }

        /// <summary>
        /// Returns null both when the subsection is missing and when the stored value is null;
        /// otherwise it returns the value's string form.
        /// </summary>
        private string getStrValue(string subsectionCode, string name)
        {
            GlobalSettSubSection subSection = _section.FindSubSection(subsectionCode);
            if (subSection != null)
            {
                object res = subSection.GetSettValue(name, string.Empty);
                return res != null ? res.ToString() : null;
            }
            return null;
        }

        public virtual string GetPictureGuid(string Property)
        {
            if (_section.IsFilesProp(Property))
            {
                return _section.GetPictureGuid(Property);
            }
            else
                return getStrValue(Property, "LogoID");
        }

        /// <summary>
        /// For a subsection property the subsection is created on demand with the property as its
        /// code, so a later GetPictureGuid with the same property finds the value written here.
        /// </summary>
        public virtual void SetPictureGuid(string Property, string guid)
        {
            if (_section.IsFilesProp(Property))
                _section.SetPictureGuid(Property, guid);
            else
            {
                GlobalSettSubSection subSection = _section.FindSubSection(Property);
                if (subSection == null)
                {
                    subSection = _section.AddNewSubSection();
                    subSection.SubSectionCode = Property;
                }
                subSection.SettGlobalValue("LogoID", guid, true);
            }
        }

        /// <summary>
        /// Typ obrazku
        /// </summary>
        /// <param name="Property"></param>
        /// <returns></returns>
        public virtual int GetPictureType(string Property)
        {
            if (_section.IsFilesProp(Property))
            {
                return _section.GetPictureSubLevel(Property);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// vraci subLevel
        /// </summary>
        /// <param name="Property"></param>
        /// <returns></returns>
        public virtual int GetPictureSubLevel(string Property)
        {
            if (_section.IsFilesProp(Property))
                return _section.GetPictureSubLevel(Property);
            else
            {
                // Every non-file property gets the hash code of the section's code, so all
                // subsection properties of one section share this sublevel.
                return _section.SectionCode.GetHashCode();
            }
        }

        public virtual int GetPictureLevel(string Property)
        {
            if (_section.IsFilesProp(Property))
                return _section.GetPictureLevel(Property);
            else
                return 10;
        }


        /// <summary>
        /// Pomocna funkce na kasting value pro bool. Vraci defValue pokud je null nebo hodnotu nelze prevest
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        protected bool asBool(object value, bool defValue)
        {
            // Examples: true gives true, "1" gives true, "0" gives false, "False" gives false
            // through bool.TryParse, and "yes" or 2 give defValue.
            if (value == null)
                return defValue;
            if (value is bool)
                return (bool)value;
            string s = value.ToString();
            if (s == "1")
                return true;
            if (s == "0")
                return false;
            bool res;
            if (bool.TryParse(s, out res))
                return res;
            return defValue;
        }
    }
}
