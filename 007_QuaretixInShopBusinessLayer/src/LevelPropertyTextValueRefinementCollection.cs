using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.Constants.ManagersConstants;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.LangAttrs;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.DocumentsMan;
using Quaretix.InShop.MicroCore.Catalogue.PictureAliasesMan;
using Quaretix.InShop.MicroCore.ModuleOperations;
using Constants = Quaretix.InShop.BusinessLayer.Constants;



namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Represents a collection of the 'Level To Property' value objects
    /// </summary>
    public class LevelPropertyTextValueRefinementCollection : BasicCollection
    {

    }
}
