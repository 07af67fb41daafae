/*
 * Internal contract for objects with pictures. It lists picture info and reads or writes each
 * picture's GUID, type and levels, all keyed by a property name.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    internal interface ISectionWithPictures
    {
        /// <summary>
        /// Informace o obrázku
        /// </summary>
        PictureInfo[] GetPictureInfos();
        string GetPictureGuid(String Property);
        void SetPictureGuid(String Property, String guid);
        int GetPictureType(String Property);
        int GetPictureSubLevel(String Property);
        int GetPictureLevel(String Property);

    }
}
