/*
 * Holds the Heureka cart configuration and moves it to and from the tag settings of a
 * HeurekaInfrastructure or HeurekaCartReader. The configuration is an API key, an enabled flag, a
 * default payment, and three lists binding the shop's delivery methods, payment methods and order
 * states to Heureka values. Scalar values are stored directly, while the lists are stored as XML
 * strings produced by XmlSerializer. HeurekaCartSettings reads and writes per-language values, and
 * DefaultHeurekaCart overrides both directions to use language-independent values under different
 * list keys. After loading, ValidateData reconciles the lists with the shop's current methods and
 * the codebook, and FindOrderBinding picks the order-state binding for a delivery.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    /// <summary>
    /// Delivery categories compared with OrderStateBinding.DeliveryHeurekaType in
    /// GetValidForDelivery. ALL (0) marks a binding as the fallback for any delivery.
    /// </summary>
    public enum EnumDeliveryType
    {
        ALL = 0,
        DEPOT = 1,
        HEUREKADEPOT = 2,
        DELIVERYSERVICE = 3
    }

    /// <summary>
    /// Values compared with DeliveryBinding.DepotType; only HEUREKA changes the result of
    /// GetDeliveryType.
    /// </summary>
    public enum EnumDepotType
    {
        NONE = 0,
        SHOP = 1,
        HEUREKA = 2
    }

    public class HeurekaCartSettings
    {
        private bool _cartenabled;
        private string _defaultpayment;
        private string _key;
        /// <summary>
        /// The three binding lists can be null after the per-language Load. AssignFromCart and the
        /// Validate methods treat null as "not yet set".
        /// </summary>
        private System.Collections.Generic.List<DeliveryBinding> _deliverybindings;
        private List<PaymentBinding> _paymentbindings;
        private List<OrderStateBinding> _orderstatebindings;
        public HeurekaCartSettings()
        {
            
        }

        /// <summary>
        /// Calls ResetLangValue for six per-language keys of the given language. These are the keys
        /// the virtual Load reads and UpdateInfrastructure writes.
        /// </summary>
        public static void ResetLangVersion(Language lang, HeurekaInfrastructure infrastructure)
        {
            infrastructure.DefaultHeurekaSetting.ResetLangValue("CartKey", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("CartEnabled", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("Cart_DefaultPayment", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("DeliveryBinding", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("PaymentBinding", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("Cart_OrderStateBinding", lang.IDLanguage);            
        }

        /// <summary>
        /// Each step creates its list if it is null, so all three lists are non-null after this
        /// call even when Load left them null.
        /// </summary>
        public void ValidateData(HeurekaCartCodeBook heurekaCartCodebook, PaymentMethodCollection payments, DeliveryMethodCollection deliveries)
        {
            ValidateDeliveryBinding(deliveries);
            ValidatePaymentBinding(payments);
            ValidOrderStateBindings(heurekaCartCodebook.order_state.codes);
        }

        /// <summary>
        /// Reads the language-independent values from the reader's tag, using the same keys as
        /// DefaultHeurekaCart.Load. Lists that are missing or fail to deserialize become empty
        /// lists, never null.
        /// </summary>
        public void Load(HeurekaCartReader reader, int IDLanguage)
        {
            Key = (string)reader.DefaultHeurekaSetting.GetTagValue("CartKey");
            CartEnabled = (bool)reader.DefaultHeurekaSetting.GetTagValue("CartEnabled");
            DefaultPayment = (string)reader.DefaultHeurekaSetting.GetTagValue("Cart_DefaultPayment");

            string xml = (string)reader.DefaultHeurekaSetting.GetTagValue("Cart_DeliveryBinding");
            DeliveryBindings = DeSerializeObject(xml, typeof(List<DeliveryBinding>)) as List<DeliveryBinding>;
            // DeSerializeObject returns null for empty input or any parse error; this replacement
            // keeps DeliveryBindings non-null.
            if (DeliveryBindings == null)
                DeliveryBindings = new List<DeliveryBinding>();

            xml = (string)reader.DefaultHeurekaSetting.GetTagValue("Cart_PaymentBinding");
            PaymentBindings = DeSerializeObject(xml, typeof(List<PaymentBinding>)) as List<PaymentBinding>;
            if (PaymentBindings == null)
                PaymentBindings = new List<PaymentBinding>();

            xml = (string)reader.DefaultHeurekaSetting.GetTagValue("Cart_OrderStateBinding");
            OrderstateBindings = DeSerializeObject(xml, typeof(List<OrderStateBinding>)) as List<OrderStateBinding>;
            if (OrderstateBindings == null)
                OrderstateBindings = new List<OrderStateBinding>();
        }

        public bool CartEnabled
        {
            get { return _cartenabled; }
            set { _cartenabled = value; }
        }

        public string DefaultPayment
        {
            get { return _defaultpayment; }
            set { _defaultpayment = value; }
        }

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }


        public List<DeliveryBinding> DeliveryBindings
        {
            get
            {
                return _deliverybindings;
            }
            // The setter is protected, so only this class and subclasses such as
            // DefaultHeurekaCart replace the list. Callers can still change the returned list in
            // place.
            protected set
            {
                _deliverybindings = value;
            }
        }

        public List<PaymentBinding> PaymentBindings
        {
            get
            {
                return _paymentbindings;
            }
            protected set
            {
                _paymentbindings = value;
            }
        }

        public List<OrderStateBinding> OrderstateBindings
        {
            get
            {
                return _orderstatebindings;
            }
            protected set
            {
                _orderstatebindings = value;
            }
        }


        /// <summary>
        /// Fills each list that is still null with clones of the matching list in defaultCart, and
        /// leaves lists that already exist untouched, even when empty. After the per-language Load,
        /// a language with no stored list has a null property, so this makes that language inherit
        /// the default cart's bindings. Cloning keeps later edits here from altering the default
        /// cart's objects. defaultCart's lists must be non-null, as DefaultHeurekaCart.Load
        /// ensures.
        /// </summary>
        public void AssignFromCart(HeurekaCartSettings defaultCart)
        {
            if (PaymentBindings == null)
            {
                PaymentBindings = new List<PaymentBinding>();
                
                foreach (PaymentBinding pb in defaultCart.PaymentBindings)
                {
                    PaymentBindings.Add(pb.Clone());
                }
            }

            if (DeliveryBindings == null)
            {
                DeliveryBindings = new List<DeliveryBinding>();
                foreach (DeliveryBinding db in defaultCart.DeliveryBindings)
                {
                    DeliveryBindings.Add(db.Clone());
                }
            }

            if (OrderstateBindings == null)
            {
                OrderstateBindings = new List<OrderStateBinding>();
                foreach (OrderStateBinding ob in defaultCart.OrderstateBindings)
                {
                    OrderstateBindings.Add(ob.Clone());
                }
            }


        }

        /// <summary>
        /// Adds a disabled binding for each Heureka order-state code that no binding yet names in
        /// HeurekaState. Existing bindings keep their settings, and bindings for codes absent from
        /// the codebook stay. Example: codes A and B with one existing binding for A yield two
        /// bindings; the new one is for B, with Enabled false and OrderState 0.
        /// </summary>
        private void ValidOrderStateBindings(Code[] heurekaOrderStates)
        {
            OrderStateBinding ob;

            if (OrderstateBindings == null)
                OrderstateBindings = new List<OrderStateBinding>();

            foreach (Code orderState in heurekaOrderStates)
            {
                ob = OrderstateBindings.Find(delegate(OrderStateBinding o) { return (o.HeurekaState == orderState.code); });
                if (ob == null)
                {
                    ob = new OrderStateBinding();
                    ob.HeurekaState = orderState.code;
                    ob.Enabled = false;
                    OrderstateBindings.Add(ob);
                }
            }
        }

        /// <summary>
        /// Reads the values stored for IDLanguage. Unlike DefaultHeurekaCart.Load, the delivery and
        /// payment list keys carry no Cart_ prefix, and a missing or unreadable list is left null
        /// rather than replaced by an empty list.
        /// </summary>
        public virtual void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (string)infrastructure.DefaultHeurekaSetting.GetTagLangValue("CartKey", IDLanguage);
            CartEnabled = (bool)infrastructure.DefaultHeurekaSetting.GetTagLangValue("CartEnabled", IDLanguage);
            DefaultPayment = (string)infrastructure.DefaultHeurekaSetting.GetTagLangValue("Cart_DefaultPayment", IDLanguage);

            String xml = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue("DeliveryBinding", IDLanguage);
            DeliveryBindings = DeSerializeObject(xml, typeof(List<DeliveryBinding>)) as List<DeliveryBinding>;

            xml = (string)infrastructure.DefaultHeurekaSetting.GetTagLangValue("PaymentBinding", IDLanguage);
            PaymentBindings = DeSerializeObject(xml, typeof(List<PaymentBinding>)) as List<PaymentBinding>;

            xml = (string)infrastructure.DefaultHeurekaSetting.GetTagLangValue("Cart_OrderStateBinding", IDLanguage);
            OrderstateBindings = DeSerializeObject(xml, typeof(List<OrderStateBinding>)) as List<OrderStateBinding>;
        }


        /// <summary>
        /// Collects stale bindings first and removes them afterwards, because removing from
        /// DeliveryBindings inside its own foreach would throw InvalidOperationException. A binding
        /// is stale when coll has no method with its UniqueID.
        /// </summary>
        private void DeleteInvalidDeliveryBindings(DeliveryMethodCollection coll)
        {
            List < DeliveryBinding> todel = new List<DeliveryBinding>();

            foreach(DeliveryBinding db in DeliveryBindings)
            {
                if (coll.FindByUniqueID(db.UniqueID) == null)
                    todel.Add (db);
            }

            foreach (DeliveryBinding db in todel)
                DeliveryBindings.Remove(db);
        }

        /// <summary>
        /// Uses the same two-pass removal as DeleteInvalidDeliveryBindings, here for payment
        /// bindings.
        /// </summary>
        private void DeleteInvalidPaymentBindings(PaymentMethodCollection coll)
        {
            List < PaymentBinding> todel = new List<PaymentBinding>();

            foreach(PaymentBinding pb in PaymentBindings)
            {
                if (coll.FindByUniqueID(pb.UniqueID) == null)
                    todel.Add (pb);
            }

            foreach (PaymentBinding pb in todel)
                PaymentBindings.Remove(pb);

        }

        /// <summary>
        /// Brings DeliveryBindings in line with coll in two passes. First it drops bindings for
        /// methods no longer in coll; then it appends a default binding (Enabled false, HeurekaType
        /// null, DepotID 0, DepotType 0) for each method that has none. Afterwards every method in
        /// coll has at least one binding and none refers to a missing method; duplicates already in
        /// the list are kept.
        /// </summary>
        private void ValidateDeliveryBinding(DeliveryMethodCollection coll)
        {
            if (DeliveryBindings == null)
                DeliveryBindings = new List<DeliveryBinding>();

            if (DeliveryBindings != null)
            {
                DeleteInvalidDeliveryBindings(coll);

                for (int i = 0; i < coll.Count; i++)
                {
                    // found stays true while no binding matches, so true here means the method
                    // still needs a binding.
                    bool found = true;
                    foreach (DeliveryBinding db in DeliveryBindings)
                    {
                        if (db.UniqueID == coll[i].UniqueID)
                        {
                            found = false;
                            break;
                        }
                    }

                    if (found)
                    {
                        DeliveryBinding db = new DeliveryBinding();
                        db.UniqueID = coll[i].UniqueID;
                        DeliveryBindings.Add(db);
                    }
                }

            }
        }

        /// <summary>
        /// Applies the same reconciliation as ValidateDeliveryBinding to payment methods; new
        /// bindings have Enabled false and HeurekaType null.
        /// </summary>
        private void ValidatePaymentBinding(PaymentMethodCollection coll)
        {
            if (PaymentBindings == null)
                PaymentBindings = new List<PaymentBinding>();

            if (PaymentBindings != null)
            {
                DeleteInvalidPaymentBindings(coll);

                for (int i = 0; i < coll.Count; i++)
                {
                    bool found = true;
                    foreach (PaymentBinding p in PaymentBindings)
                    {
                        if (p.UniqueID == coll[i].UniqueID)
                        {
                            found = false;
                            break;
                        }
                    }

                    if (found)
                    {
                        PaymentBinding p = new PaymentBinding();
                        p.UniqueID = coll[i].UniqueID;
                        PaymentBindings.Add(p);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the per-language counterparts of the keys the virtual Load reads. A null list is
        /// stored as null, because SerializeObject returns null for it.
        /// </summary>
        public virtual void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("CartKey", lang.IDLanguage, Key);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("CartEnabled", lang.IDLanguage, CartEnabled);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("Cart_DefaultPayment", lang.IDLanguage, DefaultPayment);


            String xml;

            xml = SerializeObject(DeliveryBindings);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("DeliveryBinding", lang.IDLanguage, xml);
            xml = SerializeObject(PaymentBindings);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("PaymentBinding", lang.IDLanguage, xml);
            xml = SerializeObject(OrderstateBindings);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("Cart_OrderStateBinding", lang.IDLanguage, xml);
        }

        /// <summary>
        /// Serializes with XmlSerializer for the object's runtime type into a UTF-8 MemoryStream
        /// and returns the XML as a string. Returns null for null input.
        /// </summary>
        protected string SerializeObject(object sObject)
        {
            if (sObject == null)
                return null;

            XmlSerializer serializer = new XmlSerializer(sObject.GetType());
            byte[] buffer;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    serializer.Serialize(xmlTextWriter, sObject);
                }
                // GetBuffer returns the stream's whole internal array, which can be longer than
                // the written data and end in zero bytes; the trimming below removes them.
                buffer = memoryStream.GetBuffer();
            }

            string xml = Encoding.UTF8.GetString(buffer);

            // Convert.ToChar(60) is '<', so this cut drops anything before the XML declaration,
            // such as the byte order mark the UTF-8 writer emits. Convert.ToChar(62) is '>', so
            // the next line keeps text up to the last closing bracket and discards trailing buffer
            // bytes.
            xml = xml.Substring(xml.IndexOf(Convert.ToChar(60)));
            xml = xml.Substring(0, xml.LastIndexOf(Convert.ToChar(62)) + 1);

            return xml;
        }


        /// <summary>
        /// Returns the deserialized object, or null when xml is null or empty or when
        /// deserialization throws. The exception is swallowed, so callers cannot tell bad XML from
        /// no XML. DTD processing is prohibited on the reader.
        /// </summary>
        protected object DeSerializeObject(string xml, Type objType)
        {
            object sObject = null;
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    XmlSerializer serializer = new XmlSerializer(objType);

                    using (StringReader stringReader = new StringReader(xml))
                    {
                        using (XmlTextReader xmlTextReader = new XmlTextReader(stringReader))
                        {
                            xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
                            sObject = serializer.Deserialize(xmlTextReader);
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            return sObject;
        }


        /// <summary>
        /// Gathers every binding whose OrderState equals orderState. No match gives null, and a
        /// single match is returned whatever its delivery type. Only with two or more matches does
        /// delBinding choose among them.
        /// </summary>
        public OrderStateBinding FindOrderBinding(int orderState, DeliveryBinding delBinding )
        {
            List<OrderStateBinding> states = new List<OrderStateBinding>();

            foreach (OrderStateBinding ob in OrderstateBindings)
            {
                if (ob.OrderState == orderState)
                {
                    states.Add(ob);
                }
            }

            switch (states.Count)
            {
                case 0: 
                    return null;
                case 1:
                    return states[0];
                default:
                    return GetValidForDelivery(states, delBinding);
            }
        }

        /// <summary>
        /// Returns the first binding whose DeliveryHeurekaType equals delBinding's delivery type;
        /// failing that, the last binding with type 0 (ALL); failing that, states[0]. Without a
        /// delBinding it returns states[0]. Example: with bindings of types 0 and 3, a delivery
        /// with HeurekaType "2" is DELIVERYSERVICE (3) and gets the type-3 binding. A delivery with
        /// HeurekaType "1" and DepotType 2 is HEUREKADEPOT (2), matches neither, and gets the
        /// type-0 binding.
        /// </summary>
        private OrderStateBinding  GetValidForDelivery(List <OrderStateBinding> states, DeliveryBinding delBinding)
        {
            if (delBinding == null)
                return states[0];

            int dbType = (int)delBinding.GetDeliveryType();

            OrderStateBinding foundDefault = null;

            foreach(OrderStateBinding ob in states)
            {
                if (ob.DeliveryHeurekaType == 0 )
                    foundDefault = ob;
                else if (ob.DeliveryHeurekaType == dbType)
                    return ob;
            }

            if (foundDefault == null)
                return states[0];
            else 
                return foundDefault;
        }

        /// <summary>
        /// Linear search that returns the first binding whose UniqueID compares equal to delBinding
        /// through String.CompareTo, or null if none does.
        /// </summary>
        public DeliveryBinding FindDeliveryBinding(string delBinding)
        {
            foreach (DeliveryBinding b in DeliveryBindings)
            {
                if (b.UniqueID.CompareTo(delBinding)==0)
                {
                    return b;
                }
            }

            return null;
        }

    }

    /// <summary>
    /// Cart settings stored once for all languages. They are read and written under the
    /// language-independent Cart_-prefixed list keys, and Load always leaves non-null lists, which
    /// suits this cart as the defaultCart passed to AssignFromCart.
    /// </summary>
    public class DefaultHeurekaCart : HeurekaCartSettings
    {        
        public override void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (string)infrastructure.DefaultHeurekaSetting.GetTagValue("CartKey");
            CartEnabled = (bool)infrastructure.DefaultHeurekaSetting.GetTagValue("CartEnabled");
            DefaultPayment = (string)infrastructure.DefaultHeurekaSetting.GetTagValue("Cart_DefaultPayment");
            
            String xml = (String)infrastructure.DefaultHeurekaSetting.GetTagValue("Cart_DeliveryBinding");
            DeliveryBindings = DeSerializeObject(xml, typeof(List<DeliveryBinding>)) as List<DeliveryBinding>;
            if (DeliveryBindings == null)
                DeliveryBindings = new List<DeliveryBinding>();

            xml = (string)infrastructure.DefaultHeurekaSetting.GetTagValue("Cart_PaymentBinding");
            PaymentBindings = DeSerializeObject(xml, typeof(List<PaymentBinding>)) as List<PaymentBinding>;
            if (PaymentBindings == null)
                PaymentBindings = new List<PaymentBinding>();

            xml = (string)infrastructure.DefaultHeurekaSetting.GetTagValue("Cart_OrderStateBinding");
            OrderstateBindings = DeSerializeObject(xml, typeof(List<OrderStateBinding>)) as List<OrderStateBinding>;
            if (OrderstateBindings == null)
                OrderstateBindings = new List<OrderStateBinding>();
        }

        public override void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagValue("CartKey", Key);
            infrastructure.DefaultHeurekaSetting.SetTagValue("Cart_DefaultPayment", DefaultPayment);
            infrastructure.DefaultHeurekaSetting.SetTagValue("CartEnabled", CartEnabled);

            String xml = SerializeObject(DeliveryBindings);
            infrastructure.DefaultHeurekaSetting.SetTagValue("Cart_DeliveryBinding", xml );

            xml = SerializeObject(PaymentBindings);
            infrastructure.DefaultHeurekaSetting.SetTagValue("Cart_PaymentBinding", xml);

            xml = SerializeObject(OrderstateBindings);
            infrastructure.DefaultHeurekaSetting.SetTagValue("Cart_OrderStateBinding", xml);
        }
    }

    /// <summary>
    /// Maps one shop delivery method, identified by UniqueID, to Heureka settings. Its public
    /// read-write properties are what XmlSerializer stores in the delivery list XML.
    /// </summary>
    public class DeliveryBinding
    {
        string _uniqueid;
        bool _enabled;
        string _heurekatype;
        int _depotid;
        int _depotType;

        public string UniqueID
        {
            get { return _uniqueid; }
            set { _uniqueid = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string HeurekaType
        {
            get { return _heurekatype; }
            set { _heurekatype = value; }
        }

        public int DepotID
        {
            get { return _depotid; }
            set { _depotid = value; }
        }

        public int DepotType
        {
            get { return _depotType; }
            set { _depotType = value; }
        }

        /// <summary>
        /// Copies every property into a new instance; AssignFromCart uses it so the copy can be
        /// edited on its own.
        /// </summary>
        public DeliveryBinding Clone()
        {
            DeliveryBinding db = new DeliveryBinding();
            db.UniqueID = UniqueID;
            db.Enabled = Enabled;
            db.HeurekaType = HeurekaType;
            db.DepotID  = DepotID;
            db.DepotType = DepotType;
            return db;
        }

        /// <summary>
        /// HeurekaType "1" means a depot delivery, split by DepotType into HEUREKADEPOT (DepotType
        /// 2) or DEPOT (any other value). Every other HeurekaType, including null, gives
        /// DELIVERYSERVICE, so ALL is never returned.
        /// </summary>
        public EnumDeliveryType GetDeliveryType()
        {
            switch (HeurekaType)
            {
                case "1":
                    switch (DepotType)
                    {
                        case (int)EnumDepotType.HEUREKA:
                            return EnumDeliveryType.HEUREKADEPOT;
                        default:
                            return EnumDeliveryType.DEPOT;
                    }
                default:
                    return EnumDeliveryType.DELIVERYSERVICE;
            }
        }

        /// <summary>
        /// True exactly when HeurekaType is "1", the same test that sends GetDeliveryType into its
        /// depot branch.
        /// </summary>
        public bool IsPersonalHeurekaType
        {
            get
            {
                return getIsPersonalHeurekaType();
            }
        }

        private bool getIsPersonalHeurekaType()
        {            
            return HeurekaType == "1";
        }

    }

    /// <summary>
    /// Maps one shop payment method, identified by UniqueID, to a Heureka payment type and an
    /// enabled flag; it is serialized into the payment list XML.
    /// </summary>
    public class PaymentBinding
    {
        string _uniqueid;
        bool _enabled;
        string _heurekatype;

        public string UniqueID
        {
            get { return _uniqueid; }
            set { _uniqueid = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string HeurekaType
        {
            get { return _heurekatype; }
            set { _heurekatype = value; }
        }

        public PaymentBinding Clone()
        {
            PaymentBinding pb = new PaymentBinding();

            pb.UniqueID = UniqueID;
            pb.Enabled = Enabled;
            pb.HeurekaType = HeurekaType;
            return pb;
        }
    }


    /// <summary>
    /// Links a shop order state to a Heureka state. DeliveryHeurekaType holds an EnumDeliveryType
    /// value, and 0 makes the binding the fallback in GetValidForDelivery.
    /// </summary>
    public class OrderStateBinding
    {
        int _orderstate;
        bool _enabled;
        int _deliveryheurekatype;
        string _heurekaState;

        public int OrderState
        {
            get { return _orderstate ;}
            set { _orderstate = value;}
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public int DeliveryHeurekaType
        {
            get { return _deliveryheurekatype ;}
            set { _deliveryheurekatype = value;}
        }

        public string HeurekaState
        {
            get { return _heurekaState; }
            set { _heurekaState = value; }
        }

        public OrderStateBinding Clone()
        {
            OrderStateBinding ob = new OrderStateBinding();

            ob.HeurekaState = HeurekaState;
            ob.Enabled = Enabled;
            ob.OrderState = OrderState;
            ob.DeliveryHeurekaType = DeliveryHeurekaType;
            return ob;
        }
    }
}
