/*
 * Represents one delivery option of an auction, reading and writing its values straight from the
 * auction's parameter collection instead of keeping them. A paid option, built with a parameter
 * id, stores its first price, next price and packing count under that id, the id plus 100 and the
 * id plus 200. A free option, built with a flag value, exists only as that flag within an integer
 * mask under AUCTIONPARAM_FREEPAYMENTS, so its getters report fixed values and its setters only
 * toggle the flag.
 */
using System;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules.Aukro
{
    public class AukroDeliveryWay:IAukroDeliveryWay
    {
        /// <summary>
        /// Goes through the property setters, so for a free option each assignment only adds or
        /// removes its flag rather than storing the copied numbers.
        /// </summary>
        public void CopyFromPreddefined(AukroPrefferedDeliveryWay prefferedDeliveryWay)
        {
            this.FirstPrice = prefferedDeliveryWay.FirstPrice;
            this.NextPrice = prefferedDeliveryWay.NextPrice;
            this.PackingCount = prefferedDeliveryWay.PackingCount;
        }

        public EventHandler OnChanged;
        /// <summary>
        /// Parameter id of the first price for a paid option; offsets of 100 and 200 address the
        /// next price and the packing count.
        /// </summary>
        int AukroAttID;
        Auction _Auction = null;

        public AukroDeliveryWay(int IDAukroAttr,Auction Auction)
        {
            _Auction = Auction;
            AukroAttID = IDAukroAttr;
            this.IsFree=false;
        }

        /// <summary>
        /// Flag bit of a free option within the free-payments mask; it stays 0 for a paid option.
        /// </summary>
        int Value;
        bool ai;
        public bool IsFree
        {
            set
            {
                ai = value;
            }
            get
            {
                return (ai);
            }
        }

        public AukroDeliveryWay(Auction Auction,int Value)
        {
            _Auction=Auction;
            this.IsFree=true;
            FirstPrice=0;
            NextPrice=0;
            PackingCount=1;
            // Assigned after the setters above, which therefore run with Value still 0; since (0 |
            // Options) always equals Options, they write nothing to the mask.
            this.Value=Value;
        }

        public bool Enabled
        {
            get
            {
                // A negative first price, such as int.MinValue from the getter's missing or
                // excluded cases, marks the option as disabled.
                return (FirstPrice >= 0);
            }
        }
        public double FirstPrice
        {
            get
            {
                if (this.IsFree)
                {
                    int Options=(int)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS),typeof(int));
                    if (Options<0) Options=0;
                    // The option counts as included when all its flag bits are set in the mask:
                    // with Options 5 and Value 4, 4 | 5 is 5 and the price is 0, while Value 2
                    // gives 7 and the result is int.MinValue.
                    if ((Value|Options)==Options) return (0);
                    return (int.MinValue);
                }
                // A missing first price reads as int.MinValue, which makes Enabled false.
                if (_Auction.AuctionParameters.GetPropertyValue(AukroAttID) == null)
                    return (int.MinValue);
                else
                    return ((double)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(AukroAttID),typeof(double)));
            }
            set
            {
                // A paid option writes the formatted value under its own parameter id, passing the
                // auction along to SetPropertyValue.
                if (!this.IsFree)
                    _Auction.AuctionParameters.SetPropertyValue(AukroAttID, _Auction, XmlFormatter.Format(value));
                else
                {
                    int Options = (int)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS), typeof(int));
                    if (Options < 0) Options = 0;
                    // int.MinValue excludes the option and any other value includes it; the flag
                    // is subtracted only when present and added only when absent, so with Options
                    // 5 and Value 4 excluding writes 1 and excluding again writes nothing.
                    if (value == int.MinValue)
                    {
                        if ((Value | Options) == Options)
                            _Auction.AuctionParameters.SetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS, _Auction, XmlFormatter.Format(Options - Value));
                    }
                    else
                    {
                        if ((Value | Options) != Options)
                            _Auction.AuctionParameters.SetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS, _Auction, XmlFormatter.Format(Options + Value));
                    }
                }
            }
        }
        public double NextPrice
        {
            get
            {
                if (this.IsFree)
                {
                    int Options = (int)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS), typeof(int));
                    if (Options < 0) Options = 0;
                    if ((Value | Options) == Options) return (0);
                    return (int.MinValue);
                }
                // Unlike the first price, a missing next price reads as 0.
                if (_Auction.AuctionParameters.GetPropertyValue(AukroAttID + 100) == null)
                    return (0);
                else
                    return ((double)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(AukroAttID + 100), typeof(double)));
            }
            set
            {
                if (!this.IsFree)
                    _Auction.AuctionParameters.SetPropertyValue(AukroAttID+100, _Auction, XmlFormatter.Format(value));
                else
                {
                    int Options = (int)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS), typeof(int));
                    if (Options < 0) Options = 0;
                    // Same flag toggling as the FirstPrice setter, so setting any of the three
                    // properties includes or excludes the free option for all of them.
                    if (value == int.MinValue)
                    {
                        if ((Value | Options) == Options)
                            _Auction.AuctionParameters.SetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS, _Auction, XmlFormatter.Format(Options - Value));
                    }
                    else
                    {
                        if ((Value | Options) != Options)
                            _Auction.AuctionParameters.SetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS, _Auction, XmlFormatter.Format(Options + Value));
                    }
                }
            }
        }
        public int PackingCount
        {
            get
            {
                if (this.IsFree)
                {
                    int Options = (int)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS), typeof(int));
                    if (Options < 0) Options = 0;
                    // An included free option reports a packing count of 1.
                    if ((Value | Options) == Options) return (1);
                    return(int.MinValue);
                }
                return ((int)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(AukroAttID + 200), typeof(int)));
            }
            set
            {
                if (!this.IsFree)
                    _Auction.AuctionParameters.SetPropertyValue(AukroAttID + 200, _Auction, XmlFormatter.Format(value));
                else
                {
                    int Options = (int)StaticFunctions.ConvertValueFromString(_Auction.AuctionParameters.GetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS), typeof(int));
                    if (Options < 0) Options = 0;
                    if (value == int.MinValue)
                    {
                        if ((Value | Options) == Options)
                            _Auction.AuctionParameters.SetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS, _Auction, XmlFormatter.Format(Options - Value));
                    }
                    else
                    {
                        if ((Value | Options) != Options)
                            _Auction.AuctionParameters.SetPropertyValue(Auction.AUCTIONPARAM_FREEPAYMENTS, _Auction, XmlFormatter.Format(Options + Value));
                    }
                }
            }
        }

    }
}
