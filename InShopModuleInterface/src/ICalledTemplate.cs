using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Interface pro definování user control použitého v template controlu
    /// </summary>
    public interface ICalledTemplate : IIncludedTemplate
    {
        #region Properties
        /// <summary>
        /// Directiva parametrů tagu Template
        /// </summary>
        AttributeCollection CurrentParameters { get;  }
        /// <summary>
        /// Directiva parametrů parent tagu
        /// </summary>
        AttributeCollection ParentParameters { get; }
        #endregion
	}
}
