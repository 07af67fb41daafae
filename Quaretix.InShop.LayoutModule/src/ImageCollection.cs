/*
 * Collection of images with typed indexing and removal by image ID. It can be created standalone,
 * owned by a Schema, or owned by an ImageIdentifier through the protected constructor that
 * ImageForIdentifierCollection calls.
 */
using System.Collections.Generic;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class ImageCollection : BasicCollection
    {
        public ImageCollection() { }

        public ImageCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        public ImageCollection(BusinessCore inpBussinessCore, string inpName, Schema Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        protected ImageCollection(BusinessCore inpBussinessCore, string inpName, ImageIdentifier Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        /// <summary>
        /// Casts the base element to Image, so an element of another type throws on read.
        /// </summary>
        public new Image this[int index]
        {
            get { return (Image)GetObject(index); }
        }

        /// <summary>
        /// Removes the first entry whose IDImage equals the given image's, so a different instance
        /// with the same ID is removed as well; null does nothing.
        /// </summary>
        public void Remove(Image image)
        {
            if (image != null)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (image.IDImage == this[i].IDImage)
                    {
                        base.Remove(i);
                        break;
                    }
                }
            }
        }
    }
}
