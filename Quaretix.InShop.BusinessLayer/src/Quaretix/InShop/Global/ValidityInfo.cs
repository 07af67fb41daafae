using System.Collections.Generic;

namespace Quaretix.InShop.Global
{
    /// <summary>
    /// Represents complete list of restrictions defined by schema and actually used by logic.
    /// </summary>
    public class RestrictionsInfo
    {


        /// <summary>
        /// Internal, so the lists start empty and only this assembly creates the object. The lists
        /// can't be replaced from outside, but their contents can be changed.
        /// </summary>
        internal RestrictionsInfo()
        {
            this.AllRestrictions = new List<RestrictionChecker.RestrictionValidityInfo>();
            this.InvalidRestrictions = new List<RestrictionChecker.RestrictionValidityInfo>();
        }
        /// <summary>
        /// Collection of RestrictionValidityInfo objects identifying all actually used restrictions defined in Datatype schema.
        /// </summary>
        public List<RestrictionChecker.RestrictionValidityInfo> AllRestrictions { get; private set; }
        /// <summary>
        /// Collection of RestrictionValidityInfo objects of those restrictions which constraints has allready been broken.
        /// </summary>
        public List<RestrictionChecker.RestrictionValidityInfo> InvalidRestrictions { get; private set; }




    }
}
namespace Quaretix.InShop.Global
{
    /// <summary>
    /// Wrapping object around RestrictionValidityInfo allowing to be initialised from JSON by JsonDataAccessProvider.
    /// This object must hold only public properties of the same type deifned with public getters and setters.
    /// </summary>
    public class RestrictionValidityInfoProxy
    {
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.Key"/>
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.CurrentValue"/>
        /// </summary>
        public string CurrentValue { get; set; }
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.EnabledValue"/>
        /// </summary>
        public string EnabledValue { get; set; }
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.State"/>
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.ExceptionType"/>
        /// </summary>
        public string ExceptionType { get; set; }
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.ExceptionMessage"/>
        /// </summary>
        public string ExceptionMessage { get; set; }
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.BuyEnabled"/>
        /// </summary>
        public bool BuyEnabled { get; set; }
        /// <summary>
        /// <see cref="RestrictionChecker.RestrictionValidityInfo.Rank"/>
        /// </summary>
        public int? Rank { get; set; }


    }
}
