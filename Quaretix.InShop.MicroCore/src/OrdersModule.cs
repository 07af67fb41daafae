/*
 * Groups the order-related sub-modules behind one object. Each of the seven properties creates its
 * module on first access, passing the same MicroCoreModule this module was built with, and returns
 * that cached instance on later reads. All sub-modules therefore share one core, and each exists
 * once per OrdersModule. ReleaseSubModuls drops every cached reference; the next property read
 * then builds a new instance, so state held in a released sub-module is not carried over.
 */
using Quaretix.InShop.MicroCore.Orders;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;

namespace Quaretix.InShop.MicroCore
{
    public class OrdersModule: BaseModule
    {
        #region Sub-moduly

        /// <summary>
        /// Each backing field stays null until its property is first read, and again after
        /// ReleaseSubModuls.
        /// </summary>
        private Quaretix.InShop.MicroCore.Orders.OrderModule                   _Order;
        private Quaretix.InShop.MicroCore.Orders.PaymentMethodModule           _PaymentMethod;
        private Quaretix.InShop.MicroCore.Orders.PaymentMethodBasicRequestsModule _PaymentMethodBasicRequests;
        private Quaretix.InShop.MicroCore.Orders.PaymentMethodRequestsModule   _PaymentMethodRequests;
        private Quaretix.InShop.MicroCore.Orders.DeliveryMethodModule          _DeliveryMethod;
        private Quaretix.InShop.MicroCore.Orders.DeliveryMethodRequestsModule  _DeliveryMethodRequests;
        private Quaretix.InShop.MicroCore.Orders.OrderProductsModule           _OrderProducts;
        

        /// <summary>
        /// The null check builds the OrderModule at most once until ReleaseSubModuls clears the
        /// field.
        /// </summary>
        public Quaretix.InShop.MicroCore.Orders.OrderModule                    Order
        {
            get
            {
                // this._MicroCore is the core given to this module's constructor, so every
                // sub-module shares it.
                if ( _Order == null ) _Order = new Quaretix.InShop.MicroCore.Orders.OrderModule( this._MicroCore );
                return _Order;
            }
        }

        public Quaretix.InShop.MicroCore.Orders.PaymentMethodModule            PaymentMethod
        {
            get
            {
                // Same lazy pattern: created on first read, then reused.
                if ( _PaymentMethod == null ) _PaymentMethod = new Quaretix.InShop.MicroCore.Orders.PaymentMethodModule( this._MicroCore );
                return _PaymentMethod;
            }
        }

        public Quaretix.InShop.MicroCore.Orders.PaymentMethodBasicRequestsModule PaymentMethodBasicRequests
        {
            get
            {
                if ( _PaymentMethodBasicRequests == null ) _PaymentMethodBasicRequests = new Quaretix.InShop.MicroCore.Orders.PaymentMethodBasicRequestsModule( this._MicroCore );
                return _PaymentMethodBasicRequests;
            }
        }

        public Quaretix.InShop.MicroCore.Orders.PaymentMethodRequestsModule    PaymentMethodRequests
        {
            get
            {
                if ( _PaymentMethodRequests == null ) _PaymentMethodRequests = new Quaretix.InShop.MicroCore.Orders.PaymentMethodRequestsModule( this._MicroCore );
                return _PaymentMethodRequests;
            }
        }

        public Quaretix.InShop.MicroCore.Orders.DeliveryMethodModule           DeliveryMethod
        {
            get
            {
                // The DeliveryMethodModule created here is the one whose readers query
                // sp_read_DeliveryMethod.
                if ( _DeliveryMethod == null ) _DeliveryMethod = new Quaretix.InShop.MicroCore.Orders.DeliveryMethodModule( this._MicroCore );
                return _DeliveryMethod;
            }
        }

        public Quaretix.InShop.MicroCore.Orders.DeliveryMethodRequestsModule   DeliveryMethodRequests
        {
            get
            {
                if ( _DeliveryMethodRequests == null ) _DeliveryMethodRequests = new Quaretix.InShop.MicroCore.Orders.DeliveryMethodRequestsModule( this._MicroCore );
                return _DeliveryMethodRequests;
            }
        }

        public Quaretix.InShop.MicroCore.Orders.OrderProductsModule            OrderProducts
        {
            get
            {
                if ( _OrderProducts == null ) _OrderProducts = new Quaretix.InShop.MicroCore.Orders.OrderProductsModule( this._MicroCore );
                return _OrderProducts;
            }
        }

        #endregion // Sub-moduly

        #region Konstruktor

        /// <summary>
        /// Creates no sub-module; each appears only when its property is used.
        /// </summary>
        public OrdersModule( MicroCoreModule inMicroCoreModule): base( inMicroCoreModule )
        {
        }

        #endregion // Konstruktor

        /// <summary>
        /// Only drops references and disposes nothing; a sub-module still held by a caller keeps
        /// working with the same core.
        /// </summary>
        public void ReleaseSubModuls()
        {
            if ( _Order != null ) this._Order = null;
            if ( _PaymentMethod != null ) this._PaymentMethod = null;
            if ( _PaymentMethodBasicRequests != null ) this._PaymentMethodBasicRequests = null;
            if ( _PaymentMethodRequests != null ) this._PaymentMethodRequests = null;
            if ( _DeliveryMethod != null ) this._DeliveryMethod = null;
            if ( _DeliveryMethodRequests != null ) this._DeliveryMethodRequests = null;
            if ( _OrderProducts != null ) this._OrderProducts = null;
        }
    }
}
