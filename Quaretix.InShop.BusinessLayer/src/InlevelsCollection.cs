/*
 * Holds product-to-level links (Inlevels) for a business core, and AddRootLevel makes sure the
 * root level is linked. It checks the live items first, then previously removed items, and only
 * then builds a new link whose product ID is looked up by external ID. The typed indexer casts
 * whatever GetObject returns.
 */
using System.Collections;

namespace Quaretix.InShop.BusinessLayer
{
/// <summary>
/// Kolekce objektů Prodinlevels =&gt; Produkty ve skupinách cen / slevy.
/// <para>AddRootLevel - Přidá do kolekce úroveň = ROOT</para>
/// </summary>
public class InlevelsCollection : BasicCollection
{

#region Kontruktory
public InlevelsCollection( BasicCollection ParentCollection)
      :base(ParentCollection)
{
}

public InlevelsCollection( BusinessCore inpBussinessCore, string inpName)
      :base( inpBussinessCore, inpName)
{
}

public InlevelsCollection( BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      :base( inpBussinessCore, inpName, Owner)
{
}

public InlevelsCollection( BusinessCore inpBussinessCore, Quaretix.InShop.MicroCore.ObjectAttributesList objAttrsList)
      :base( inpBussinessCore, objAttrsList)
{
}

public InlevelsCollection( BusinessCore inpBussinessCore, Quaretix.InShop.MicroCore.ObjectAttributesList objAttrsList, BaseBusinessObject Owner)
      :base( inpBussinessCore, objAttrsList, Owner)
{
}
#endregion
/// <summary>
/// Přidání základní úrovně
/// </summary>
public void AddRootLevel(string ProductExtID)
{
    Quaretix.InShop.BusinessLayer.Level l = _BusinessCore.GetLevelRoot();
    for (int i = 0; i < Count; i++)
        if (this[i].IDLevel == l.PrimaryKey)
        {
            // A matching entry that was force-deleted is restored instead of adding a second one;
            // a match ends the method either way.
            if (this[i].SaveState == EnumSaveState.FORCEDELETED)
                this[i].ResetDeleted();
            return;
        }
    if (_RemovedItems != null)
        for (int i = 0;i < _RemovedItems.Count;i ++)
            if ((_RemovedItems[i] as Quaretix.InShop.BusinessLayer.Inlevels).IDLevel == l.PrimaryKey)
            {
                this.Add(_RemovedItems[i] as Quaretix.InShop.BusinessLayer.Inlevels);
                // The method returns right after RemoveAt, so the shifted indices are never used.
                _RemovedItems.RemoveAt(i); return;
            }

    Hashtable ht = _BusinessCore.GetIDsForExternalID(typeof(Product).Name);
    Quaretix.InShop.BusinessLayer.Inlevels il = new Inlevels(_BusinessCore);
            // An external ID missing from the table gives null, and the cast to int then throws.
            il.IDProduct = (int)  ht[ProductExtID];
    il.Level = l;
    this.Add(il);
}

internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
{
    // Ties this collection to the catalogue's discount prices module.
    return _BusinessCore.MicroCore.Catalogue.Prices.Discount;
}

public Quaretix.InShop.BusinessLayer.Inlevels this[int index]
{ get { return (Quaretix.InShop.BusinessLayer.Inlevels)GetObject(index); } }
}
}
