/*
 * Turns integer order, delivery and payment state codes into small status images. Each public
 * image getter maps the code to a namespace-qualified embedded PNG name through a switch, then
 * passes that name to a shared loader that reads the image from this assembly's manifest
 * resources. Loaded images are kept per resource name in an instance-level Hashtable, so one
 * provider decodes each file once and hands out the same Image object afterwards. Codes not listed
 * in a mapping fall back to the gray image.
 */
using System;
using System.Drawing;
using System.Collections;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    public class StatusImagesProvider
    {
        /// <summary>
        /// Keys are full resource names, not state codes, so states of any kind that map to the
        /// same colour share one entry; for example order FINISHED and delivery EXPEDITED both get
        /// status_blue.png.
        /// </summary>
        private Hashtable imageCache;

        public StatusImagesProvider()
        {
            this.imageCache = new Hashtable();
        }

        private static Image GetImageFromResourceStream(String name)
        {
            var assembly = typeof(StatusImagesProvider).Assembly;

            // GetManifestResourceStream gives null for an unknown name; a using block accepts a
            // null resource and skips disposal, and the method then returns null.
            using (var stream = assembly.GetManifestResourceStream(name))
                if (stream != null)
                    return Image.FromStream(stream);

            return null;
        }

        /// <summary>
        /// The returned Image is the cached instance shared with every later lookup of the same
        /// file, so disposing it would affect other callers.
        /// </summary>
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

        /// <summary>
        /// A Hashtable indexer returns null for a missing key, which triggers the load; e.g. order
        /// CANCELLED then UNEXECUTABLE both resolve to status_red.png, so the second call returns
        /// the Image loaded by the first.
        /// </summary>
        private Image GetImage(string resourceName)
        {
            Image img = (Image)this.imageCache[resourceName];
            if (img == null)
            {
                img = GetImageFromResourceStream(resourceName);
                this.imageCache.Add(resourceName, img);
            }
            return img;
        }

        /// <summary>
        /// Each listed EnumOrderState value, compared as int, picks one colour file; any other int,
        /// including values outside the enum, yields status_gray.png.
        /// </summary>
        private string GetOrderStateImageResourceName(int state)
        {
            switch (state)
            {
                case (int)EnumOrderState.ISSUED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_orange.png";

                case (int)EnumOrderState.CANCELLED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_red.png";

                case (int)EnumOrderState.ACCEPTED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_green.png";

                case (int)EnumOrderState.SHIPPED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_violet.png";

                case (int)EnumOrderState.PROCESSING:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_yellow.png";

                case (int)EnumOrderState.FINISHED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_blue.png";

                case (int)EnumOrderState.PARTIALLY_EXECUTED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_pink.png";

                case (int)EnumOrderState.UNEXECUTABLE:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_red.png";

                case (int)EnumOrderState.REACTION:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_light_green.png";
                default:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_gray.png";
            }
        }

        public string GetDeliveryStateImageResourceName(int state)
        {
            switch (state)
            {
                case (int)EnumDeliveryState.WAITINGFOREXPEDITION:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_pink.png";

                case (int)EnumDeliveryState.EXPEDITED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_blue.png";

                case (int)EnumDeliveryState.ONTHEROAD:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_yellow.png";

                case (int)EnumDeliveryState.DELIVERED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_green.png";

                default:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_gray.png";
            }
        }

        /// <summary>
        /// Colours are chosen per mapping, so one state name can differ between them: payment
        /// ISSUED is violet while order ISSUED is orange.
        /// </summary>
        public string GetPaymentStateImageResourceName(int state)
        {
            switch (state)
            {
                case (int)EnumPaymentState.ISSUED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_violet.png";

                case (int)EnumPaymentState.REQUEST_ACCEPTED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_yellow.png";

                case (int)EnumPaymentState.REFUSED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_red.png";

                case (int)EnumPaymentState.FINISHED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_green.png";

                case (int)EnumPaymentState.ACCEPTED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_blue.png";

                case (int)EnumPaymentState.CANCELLED:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_orange.png";

                default:
                    return "Quaretix.InShop.Designer.Modules.Orders.Resources.status_gray.png";
            }
        }
    }
}
