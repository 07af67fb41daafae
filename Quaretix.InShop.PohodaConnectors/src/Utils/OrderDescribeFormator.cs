/*
 * Formats an order's description from values that a caller sets on properties marked
 * StringFormatorMarker. It also builds a delivery address text from an XPath node iterator. The
 * caller must assign DeliveryAddressOrder before the first read of ShowDeliveryAddress. That read
 * walks the iterator once, joins the recognised child elements into newline-separated lines and
 * caches the result for every later read.
 */
using System;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors.Utils;

namespace Quaretix.InShop.PohodaConnectors.Utils
{
    public class OrderDescribeFormator : StringFormator
    {
        private string _showComment;
        private string _showPaymentName;
        private string _showDeliveryName;
        /// <summary>
        /// Starts as null. If nothing is assigned, ShowDeliveryAddress formats an empty string.
        /// </summary>
        private XPathNodeIterator _DeliveryAddressOrder = null;
        /// <summary>
        /// Cache for ShowDeliveryAddress. Null means the address has not been formatted yet.
        /// </summary>
        private string _showDeliveryAddressOrder = null;
        private bool _TaxPaperNeeded;

        public OrderDescribeFormator():base()
        {
            _showDeliveryAddressOrder = null;
        }

        #region StringFormator
        [StringFormatorMarker]
        public string ShowComment
        {
            get { return _showComment; }
            set { _showComment = value; }
        }

        [StringFormatorMarker]
        public string ShowPaymentName
        {
            get { return _showPaymentName; }
            set { _showPaymentName = value; }
        }

        [StringFormatorMarker]
        public string ShowDeliveryName
        {
            get { return _showDeliveryName; }
            set { _showDeliveryName = value; }
        }

        [StringFormatorMarker]
        public bool TaxPaperNeeded
        {
            get { return _TaxPaperNeeded; }
            set { _TaxPaperNeeded = value; }
        }
        #endregion

        /// <summary>
        /// This property is write-only. Assigning it after ShowDeliveryAddress has been read
        /// changes nothing, because the cached text is never reset.
        /// </summary>
        public XPathNodeIterator DeliveryAddressOrder
        {
            set { _DeliveryAddressOrder = value; }
        }

        /// <summary>
        /// Returns an empty string for a null iterator. Otherwise it advances the iterator to its
        /// end, so a second call on the same iterator would find no nodes; the cache in
        /// ShowDeliveryAddress avoids that.
        /// </summary>
        private string generateAdressFromNode(XPathNodeIterator lnodeIter)
        {
            if (lnodeIter == null) return "";

            String firstname = null;
            String surname = null;
            String firmname = null;
            String postacademic = null;
            String preacademic = null;
            String street = null;
            String streetno = null;
            String streetno2 = null;
            String city = null;
            String zipcode = null;
            String email = null;
            String phone = null;
            String cellphone = null;
            String country = null;

            while (lnodeIter.MoveNext())
            {
                // Moves the iterator's current navigator onto the first child element and then
                // across its siblings. Nodes without children are skipped.
                if (lnodeIter.Current.MoveToFirstChild())
                {
                    do
                    {
                        // Element names are matched exactly and are case-sensitive. Unknown
                        // elements are ignored. If several nodes carry the same element, the last
                        // value read wins.
                        switch (lnodeIter.Current.Name)
                        {
                            case "FIRSTNAME": firstname = lnodeIter.Current.Value; break;
                            case "SURNAME": surname = lnodeIter.Current.Value; break;
                            case "FIRMNAME": firmname = lnodeIter.Current.Value; break;
                            case "POSTACADEMIC": postacademic = lnodeIter.Current.Value; break;
                            case "PREACADEMIC": preacademic = lnodeIter.Current.Value; break;
                            case "STREET": street = lnodeIter.Current.Value; break;
                            case "STREETNO": streetno = lnodeIter.Current.Value; break;
                            case "STREETNO2": streetno2 = lnodeIter.Current.Value; break;
                            case "CITY": city = lnodeIter.Current.Value; break;
                            case "ZIPCODE": zipcode = lnodeIter.Current.Value; break;
                            case "EMAIL": email = lnodeIter.Current.Value; break;
                            case "PHONE": phone = lnodeIter.Current.Value; break;
                            case "CELLPHONE": cellphone = lnodeIter.Current.Value; break;
                            case "COUNTRY": country = lnodeIter.Current.Value; break;
                        }
                    }
                    while (lnodeIter.Current.MoveToNext());
                }
            }

            string doNew = "";
            //firmname
            if (!string.IsNullOrEmpty(firmname))
            {
                doNew += firmname + "\n";
            }

            //name + surname + postacademic
            if ((!String.IsNullOrEmpty(firstname)) || (!String.IsNullOrEmpty(surname)))
            {
                string name = "";
                if (!string.IsNullOrEmpty(preacademic))
                    name += preacademic + " ";
                if (!string.IsNullOrEmpty(firstname))
                    name += firstname + " ";
                if (!string.IsNullOrEmpty(surname))
                    name += surname + " ";
                if (!string.IsNullOrEmpty(postacademic))
                    name += postacademic;

                doNew += name + "\n";
            }

            //street + streetno + streetno2
            if (!String.IsNullOrEmpty(street) || !String.IsNullOrEmpty(streetno) || !String.IsNullOrEmpty(streetno2))
            {
                string streets = "";
                if (!string.IsNullOrEmpty(street))
                    streets += street + " ";
                if (!string.IsNullOrEmpty(streetno))
                    streets += streetno + " ";
                if (!string.IsNullOrEmpty(streetno2))
                    streets += streetno2;

                doNew += streets + "\n";
            }

            //city, zipcode
            if (!String.IsNullOrEmpty(city)) doNew +=  city + "\n";
            if (!String.IsNullOrEmpty(zipcode)) doNew += zipcode + "\n";

            //email, phone, cellphone
            if (!String.IsNullOrEmpty(email)) doNew += email + "\n";
            if (!String.IsNullOrEmpty(phone)) doNew += phone + "\n";
            if (!String.IsNullOrEmpty(cellphone)) doNew += cellphone + "\n";

            //country
            if (!String.IsNullOrEmpty(country)) doNew += country + "\n";

            // Every line ends with "\n". When no field has a value, the result is an empty string.
            return doNew;
        }

        [StringFormatorMarker]
        public string ShowDeliveryAddress
        {
            get {
                // The null check runs the formatting only once. An empty result is cached as ""
                // and is not formatted again.
                if (_showDeliveryAddressOrder == null)
                {
                    _showDeliveryAddressOrder = generateAdressFromNode(_DeliveryAddressOrder);
                }
                return _showDeliveryAddressOrder;  
            }
        }
    }
}
