using System;
using System.Data.SqlClient;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Kolekce dostupných PaymentMethodForcedAttr
	/// </summary>
	public class PaymentMethodForcedAttrsCollection : BasicCollection
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inpBussinessCore">Základní business objekt</param>
		/// <param name="inpName">Název kolekce</param>
		/// <param name="Owner">Vlastnící objekt kolekce</param>
		public PaymentMethodForcedAttrsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) 
			: base(inpBussinessCore, inpName,Owner)
		{
		}

		public PaymentMethodForcedAttrsCollection(BasicCollection inParentCollection) : base(inParentCollection)
		{
		}


		/// <summary>
		/// Returns the value of the first attribute whose name matches case-insensitively, or null
		/// when none does.
		/// </summary>
		public String FindValueByKey(String Key)
		{
			for (int i=0;i<Count;i++)
			{
				// Throws when Key or an item's Name is null.
				if (this[i].Name.ToLower()==Key.ToLower())
				{
					return this[i].Value;
				}
			}
			return null;
		}


		/// <summary>
		/// Implementace abstraktní metody pro definování aktuálního modulu pro exchange
		/// </summary>
		/// <returns>BaseModule</returns>
		internal override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Orders.PaymentMethod;
		}

		/// <summary>
		/// Indexer kolekce
		/// </summary>
		public new PaymentMethodForcedAttrs this[int index]
		{
			get { return (PaymentMethodForcedAttrs)GetObject(index); }
		}
		/// <summary>
		/// Indexer kolekce
		/// </summary>
		public new PaymentMethodForcedAttrs this[String key]
		{
			get
			{
				// Same case-insensitive first match as FindValueByKey, returning the whole item or
				// null.
				for(int i=0;i<Count;i++)
				{
					if (this[i].Name.ToLower()==key.ToLower()) return (PaymentMethodForcedAttrs)GetObject(i);
				}
				return null ;
			}
		}
		/// <summary>
		/// Funkce z pøedaných parametrù vytvoøí novou instanci a zaøadí jí na konec kolekce
		/// </summary>
		public PaymentMethodForcedAttrs AddNewAttr(PaymentMethod Payment, String Name, String Value)
		{
			// The new attribute is tied to the given payment method and appended to the end.
			PaymentMethodForcedAttrs inst = new PaymentMethodForcedAttrs(this.BusinessCore,Payment);
			inst.Name=Name;
			inst.Value=Value;
			Add(inst);
			return inst;
		}
	}
}
