/*
 * Serializable attribute class for a selected product; it adds nothing to
 * SelectedProductPartAttributes.
 */
using System;

using  Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Users.Subjects;

namespace Quaretix.InShop.BusinessLayer
{
    [Serializable()]
    public class SelectedProductAttributes : SelectedProductPartAttributes
    {        
        public SelectedProductAttributes()
            : base()
        {
        }
    }
}
