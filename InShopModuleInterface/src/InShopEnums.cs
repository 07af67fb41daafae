namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Logická hodnota s výchozím stavem
    /// </summary>
    public enum InShopBoolean
    {
        /// <summary>
        /// -1 keeps "not set" apart from False, so an unset option is never read as false.
        /// </summary>
        Default = -1,
        False = 0,
        True = 1
    }

    /// <summary>
    /// Typ předkompilovatelnosti tagu
    /// </summary>
    public enum InShopModulePrecompilableType
    {
        /// <summary>
        /// The numbers are explicit, so stored or compared values stay stable if members are
        /// reordered.
        /// </summary>
        NotPrecompilable = 0,
        Processable = 1,
        NeedToRender = 2
    }

    /// <summary>
    /// Typ tagu modulu
    /// </summary>
    public enum InShopModuleTagType
    {
        Process = 0,
        Collection = 1
    }
}
