


/*
 * Holds four ordered-product sub-modules behind read-only properties, each backed by a private
 * field that stays null until the property is first read. On that first read the getter builds the
 * sub-module with the core object held by the base module and caches it, so later reads return the
 * same instance. ReleaseSubModuls sets all four fields back to null, and the next read of any
 * property builds a fresh instance. No call order is required.
 */
namespace Quaretix.InShop.MicroCore.Orders
{
	/// <summary>
	/// Groups ordered-product sub-modules, each created on first access with the shared core.
	/// </summary>
	public class OrderProductsModule : BaseModule
	{
		/// <summary>
		/// Null until OrderedProduct is first read and again after ReleaseSubModuls; the other
		/// three backing fields follow the same rule.
		/// </summary>
		private Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductModule _OrderedProduct = null;
		public Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductModule OrderedProduct
		{
			get
			{
				// Builds the sub-module only when the field is null, so every read returns the
				// cached instance until ReleaseSubModuls clears the field.
				if (_OrderedProduct == null)
					_OrderedProduct = new Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductModule(_MicroCore);
				return _OrderedProduct;
			}
		}

		private Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductBaseModule _OrderedProductBase = null;
		public Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductBaseModule OrderedProductBase
		{
			get
			{
				if (_OrderedProductBase == null)
					_OrderedProductBase = new Quaretix.InShop.MicroCore.Orders.OrderProducts.OrderedProductBaseModule(_MicroCore);
				return _OrderedProductBase;
			}
		}

		private Quaretix.InShop.MicroCore.Orders.OrderProducts.ComponentOfOrderedProductModule _ComponentOfOrderedProduct = null;
		public Quaretix.InShop.MicroCore.Orders.OrderProducts.ComponentOfOrderedProductModule ComponentOfOrderedProduct
		{
			get
			{
				if (_ComponentOfOrderedProduct == null)
					_ComponentOfOrderedProduct = new Quaretix.InShop.MicroCore.Orders.OrderProducts.ComponentOfOrderedProductModule(_MicroCore);
				return _ComponentOfOrderedProduct;
			}
		}

		private Quaretix.InShop.MicroCore.Orders.OrderProducts.DecidedProductPropertyModule _DecidedProductProperty = null;
		public Quaretix.InShop.MicroCore.Orders.OrderProducts.DecidedProductPropertyModule DecidedProductProperty
		{
			get
			{
				if (_DecidedProductProperty == null)
					_DecidedProductProperty = new Quaretix.InShop.MicroCore.Orders.OrderProducts.DecidedProductPropertyModule(_MicroCore);
				return _DecidedProductProperty;
			}
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="inMicroCoreModule"></param>
		public OrderProductsModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		/// <summary>
		/// Method for garbage colecting in case of session.
		/// </summary>
		public void ReleaseSubModuls()
		{
			// Dropping the references lets the sub-modules be collected; later access creates new
			// ones.
			if (_OrderedProduct != null)
				_OrderedProduct = null;
			// Each field is cleared on its own, so a sub-module that was never created is simply
			// skipped.
			if (_OrderedProductBase != null)
				_OrderedProductBase = null;
			if (_ComponentOfOrderedProduct != null)
				_ComponentOfOrderedProduct = null;
			if (_DecidedProductProperty != null)
				_DecidedProductProperty = null;
		}
	}
}
