namespace Quaretix.InShop.Misc.General
{
    /// <summary>
    /// Values are found by subsection and key; the stored value is untyped, so callers must cast
    /// what FindValue returns.
    /// </summary>
    public interface ISettingSection
    {
        /// <summary>
        /// Finds and returns specified key and value pair
        /// </summary>
        /// <param name="subsection"></param>
        /// <param name="key"></param>
        object FindValue(string subsection, string key);

        /// <summary>
        /// Assings key and value to specified subsection
        /// </summary>
        /// <param name="subsection"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void SetNewValue(string subsection, string key, object value);

        /// <summary>
        /// Prepares for section for updating. Curretly changes root of whole physical tree table so source of whole tree updated to defined location 
        /// </summary>
        void PrepareForUpdate();

        /// <summary>
        /// Writes the section to its current source.
        /// </summary>
        void Save();
    }
}
