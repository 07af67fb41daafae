using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.DesignerGlobalConstants;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Interface for Product property which user control is able to show
	/// </summary>
	public interface IProductPropertyInterface
	{
		/// <summary>
		/// Event occurs on data is changed by user
		/// </summary>
		event EventHandler OnDataChanged;

		/// <summary>
		/// Catch codebook edit reference
		/// </summary>
		ProductsCodebookEdit CodebookEdit { get; set; }

		/// <summary>
		/// Get property type of user control
		/// </summary>
		Quaretix.InShop.BusinessLayer.EnumPropertyType PropertyType { get; }

		/// <summary>
		/// Refresh data in control
		/// </summary>
		void ShowData();

        /// <summary>
        /// Set Focus
        /// </summary>
        void Focus();
	}

	/// <summary>
	/// Same members as IProductPropertyInterface except Focus.
	/// </summary>
	public interface IProductSelectablePropertyInterface
	{
		/// <summary>
		/// Event occurs on data is changed by user
		/// </summary>
		event EventHandler OnDataChanged;

		/// <summary>
		/// Catch codebook edit reference
		/// </summary>
		ProductsCodebookEdit CodebookEdit { get; set; }

		/// <summary>
		/// Get property type of user control
		/// </summary>
		Quaretix.InShop.BusinessLayer.EnumPropertyType PropertyType { get; }

		/// <summary>
		/// Refresh data in control
		/// </summary>
		void ShowData();
	}
}
