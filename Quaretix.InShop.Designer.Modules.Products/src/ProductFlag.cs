/*
 * Set of markers a product can carry, such as hidden, new, sale or free shipping.
 */
using System;

namespace Quaretix.InShop.Designer.Modules
{
	public enum ProductFlag { Action, Hidden, New, NotInStore, Preparing, PriceHidden, Sale, SaleForbidden, Sign1, Sign2, Sign3, Tip, FreeShipping, FreeShippingForOrder, Forbidden, XmlForbidden }
}
