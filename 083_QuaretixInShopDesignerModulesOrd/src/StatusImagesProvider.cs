using System;
using System.Drawing;
using System.Collections;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Maps order, delivery and payment states to embedded status icons, loading each icon once and
    /// caching it per instance.
    /// </summary>
    public class StatusImagesProvider
    {
        /// <summary>
        /// Keyed by manifest resource name; different states that share an icon file share one
        /// cached Image.
        /// </summary>
        private Hashtable imageCache;

        public StatusImagesProvider()
        {
            this.imageCache = new Hashtable();
        }

        private static Image GetImageFromResourceStream(String name)
        {
            var assembly = typeof(StatusImagesProvider).Assembly;

            // GetManifestResourceStream returns null when the name is not embedded; that case
            // yields null instead of throwing.
            using (var stream = assembly.GetManifestResourceStream(name))
                if (stream != null)
                    return Image.FromStream(stream);

            return null;
        }

        public Image GetOrderStateImage(int state)
        {
            return GetImage(GetOrderStateImageResourceName(state));
        }

        public Image GetDeliveryStateImage(int state)
        {
            return GetImage(GetDeliveryStateImageResourceName(state));
        }

        public Image GetPaymentStateImage(int state)
        {
            return GetImage(GetPaymentStateImageResourceName(state));
        }

        private Image GetImage(string resourceName)
        {
            Image img = (Image)this.imageCache[resourceName];
            // Null means "not loaded yet", so the first request for a name loads it and later
            // requests share the same Image instance.
            if (img == null)
            {
                img = GetImageFromResourceStream(resourceName);
                // A missing resource stores null, so the lookup above sees null again and Add
                // throws on the duplicate key; every name that can reach here must be embedded.
                this.imageCache.Add(resourceName, img);
            }
            return img;
        }

        /// <summary>
        /// Unknown states fall back to gray. STORNO and READY both map to red.
        /// </summary>
        private string GetOrderStateImageResourceName(int state)
        {
            switch (state)
            {
                case (int)codOrders.OrderState.NEW:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_orange.png";

                case (int)codOrders.OrderState.STORNO:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_red.png";

                case (int)codOrders.OrderState.ACCEPTED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_green.png";

                case (int)codOrders.OrderState.TRANS:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_violet.png";

                case (int)codOrders.OrderState.BACKORDER:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_yellow.png";

                case (int)codOrders.OrderState.DONE:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_blue.png";

                case (int)codOrders.OrderState.PARTIAL:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_pink.png";

                case (int)codOrders.OrderState.READY:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_red.png";

                case (int)codOrders.OrderState.EXPORTED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_light_green.png";
                default:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_gray.png";
            }
        }

        /// <summary>
        /// Unknown delivery states fall back to gray.
        /// </summary>
        public string GetDeliveryStateImageResourceName(int state)
        {
            switch (state)
            {
                case (int)codOrders.DeliveryState.NEW:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_pink.png";

                case (int)codOrders.DeliveryState.IN_PROGRESS:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_blue.png";

                case (int)codOrders.DeliveryState.SENT:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_yellow.png";

                case (int)codOrders.DeliveryState.ERROR:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_orange.png";

                case (int)codOrders.DeliveryState.SUCCESS:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_green.png";

                default:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_gray.png";
            }
        }

        /// <summary>
        /// Unknown payment states fall back to gray.
        /// </summary>
        public string GetPaymentStateImageResourceName(int state)
        {
            switch (state)
            {
                case (int)codOrders.PaymentState.NEW:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_violet.png";

                case (int)codOrders.PaymentState.VERIFIED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_yellow.png";

                case (int)codOrders.PaymentState.ERROR:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_red.png";

                case (int)codOrders.PaymentState.SUCCESS:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_green.png";

                case (int)codOrders.PaymentState.IN_PROGRESS:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_blue.png";

                case (int)codOrders.PaymentState.IN_PROGRESS_WITH_FEEDBACK:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_pink.png";

                case (int)codOrders.PaymentState.CANCELED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_orange.png";

                default:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_gray.png";
            }
        }
    }
}
