/*
 * Talks to the shop's auction web service for one auction provider and copies the results into
 * business objects. A caller sets url and then calls methods. The first call that needs a session
 * logs in through getLogin, and the session and version data stay cached on the instance. Category
 * and attribute updates fetch the remote lists, match them to local objects by Aukro number, save
 * each one and report progress through the wait events. Auction calls send the filled parameters
 * and store the returned state; generateOrders turns remote deals into AuctionDeal records and
 * orders.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Progress callbacks: delegSet opens a phase with a caption and a step count, delegSetStep
    /// reports how many steps are done, and delegEnd closes the phase.
    /// </summary>
    public delegate void delegStep();
    public delegate void delegSet(string s, int max);
    public delegate void delegSetStep(int i);
    public delegate void delegEnd();

    /// <summary>
    /// Spojeni s aukcni sluzbou (AukroService na adrese obchodu): prihlaseni uctem poskytovatele,
    /// aktualizace kategorii a atributu, overeni, vystaveni, stav a zruseni aukci a vytvoreni
    /// zakazek z obchodu (deals) na aukci.
    /// </summary>
    public class AukroConnector
    {
        /// <summary>
        /// One client per connector; it keeps its default Url until the url property is set.
        /// </summary>
        private AukroService.AukroService _Service = new AukroService.AukroService();
        private BusinessCore _Core = null;
        private AuctionProvider _Provider = null;
        /// <summary>
        /// Null means not logged in; getLogin clears it first, so a failed login leaves no old
        /// session behind.
        /// </summary>
        private string _Session = null;
        private string _LastError = string.Empty;
        /// <summary>
        /// Cached after the first successful GetVersions, so both version getters share one
        /// request.
        /// </summary>
        private AukroService.VersionsResult _Versions = null;

        public event delegStep waitProgress;
        public event delegSet waitSet;
        public event delegSetStep waitSetStep;
        public event delegEnd waitEnd;

        public AukroConnector(BusinessCore core, AuctionProvider provider)
        {
            _Core = core;
            _Provider = provider;
        }

        /// <summary>
        /// Adresa (domena) obchodu; sluzba je na ni v inshop/WebServices/AukroService.asmx.
        /// </summary>
        public string url
        {
            get { return _Service.Url; }
            // The value is a bare host name, wrapped into the service path with http. The getter
            // returns the whole URL, not the host, so reading url and assigning it back would wrap
            // it twice.
            set { _Service.Url = string.Format("http://{0}/inshop/WebServices/AukroService.asmx", value); }
        }

        /// <summary>
        /// Text posledni chyby prihlaseni nebo pozadavku.
        /// </summary>
        public string LastError
        {
            get { return _LastError; }
        }

        #region prihlaseni
        /// <summary>
        /// Prihlasi ucet poskytovatele (jmeno, hash hesla, WebAPI klic); bez vyplnenych udaju vraci
        /// false s chybou "loginempty".
        /// </summary>
        public bool getLogin()
        {
            // Cleared before any check, so every failure in this method leaves the connector
            // logged out.
            _Session = null;
            if (_Provider == null || !_Provider.CheckFillLoginData())
            {
                _LastError = "loginempty";
                return false;
            }
            try
            {
                AukroService.LoginResult result = _Service.Login(_Provider.UserName, _Provider.UserHashPassword, _Provider.WebAPIkey, _Provider.CountryCode);
                // A refused login takes LastError from the service's error text, and a thrown
                // exception takes it from the message; both paths return false.
                if (result.Result)
                    _Session = result.Session;
                else
                    _LastError = result.Error;
                return result.Result;
            }
            catch (Exception e)
            {
                _LastError = e.Message;
                return false;
            }
        }

        private string Session
        {
            get
            {
                // Logs in lazily on first use, and again only while _Session is still null. A
                // failed login becomes an exception carrying LastError's text, which the public
                // methods either catch or pass on.
                if (_Session == null && !getLogin())
                    throw new Exception(_LastError);
                return _Session;
            }
        }

        /// <summary>
        /// Turns a failed service reply into an exception with the service's error text; every
        /// typed result passed in here converts to RequestResult, so all of them share Result and
        /// Error.
        /// </summary>
        private static void CheckResult(AukroService.RequestResult result)
        {
            if (!result.Result)
                throw new Exception(result.Error);
        }
        #endregion

        #region kategorie a atributy
        private AukroService.VersionsResult Versions
        {
            get
            {
                // Stored only after CheckResult passes, so a failed request is repeated on the
                // next read rather than cached.
                if (_Versions == null)
                {
                    AukroService.VersionsResult versions = _Service.GetVersions(Session);
                    CheckResult(versions);
                    _Versions = versions;
                }
                return _Versions;
            }
        }

        public string getCatVer()
        {
            return Versions.CategoryVersion;
        }

        public string getAtrVer()
        {
            return Versions.AttributeVersion;
        }

        /// <summary>
        /// Stahne strom kategorii aukce a zalozi nebo aktualizuje kategorie poskytovatele (podle
        /// cisla kategorie v Aukru). Nadrazena kategorie prichazi ze sluzby pred podrizenymi.
        /// </summary>
        public void aktualizujKategorie()
        {
            AukroService.CategoriesResult result = _Service.GetCategories(Session);
            CheckResult(result);
            // A null list from the service is treated as empty, which still raises waitSet with 0
            // steps and then waitEnd.
            AukroService.Category[] categories = result.Categories ?? new AukroService.Category[0];

            // Index of local categories by Aukro id. New categories are added to it as they are
            // created, so later children in the same run can find them as parents.
            Dictionary<int, AuctionCategory> known = new Dictionary<int, AuctionCategory>();
            ProviderAuctionCategoryCollection local = _Provider.Categories;
            for (int i = 0; i < local.Count; i++)
            {
                AuctionCategory category = local[i] as AuctionCategory;
                // If two local categories share an Aukro id, the last one wins.
                known[category.IDCategory_Aukro] = category;
            }

            // Each wait event is raised only when someone has subscribed to it.
            if (waitSet != null) waitSet("Aukro - kategorie", categories.Length);
            for (int i = 0; i < categories.Length; i++)
            {
                AukroService.Category remote = categories[i];
                AuctionCategory category;
                // Example: remote id 5, whose parent is not in the index, creates a category for 5
                // with ParentCategory null. A later remote id 7 with parent 5 then links to that
                // new category.
                if (!known.TryGetValue(remote.Id, out category))
                {
                    category = new AuctionCategory(_Core);
                    category.Provider = _Provider;
                    category.IDCategory_Aukro = remote.Id;
                    known[remote.Id] = category;
                    local.Add(category);
                }
                category.Name = remote.Name;
                category.Position = remote.Position;
                AuctionCategory parent;
                category.ParentCategory = known.TryGetValue(remote.ParentId, out parent) ? parent : null;
                // Each category is saved as it is processed, so a failure partway through leaves
                // the earlier ones saved and waitEnd unraised.
                category.Save();
                if (waitSetStep != null) waitSetStep(i + 1);
            }
            if (waitEnd != null) waitEnd();
        }

        /// <summary>
        /// Stahne seznam atributu aukce a zalozi nebo aktualizuje sloupce atributu poskytovatele
        /// (podle cisla atributu v Aukru) i s jejich moznostmi; atribut kategorie patri k jeji
        /// kategorii poskytovatele (kategorie se aktualizuji napred). Vychozi hodnota a mapovani
        /// na InShop zustavaji, jak je uzivatel nastavil.
        /// </summary>
        public void aktualizujSeznamAtributu()
        {
            AukroService.AttributesResult result = _Service.GetAttributes(Session);
            CheckResult(result);
            AukroService.Attribute[] attributes = result.Attributes ?? new AukroService.Attribute[0];
            ProviderAuctionAttributeCollection local = _Provider.Aukro_Attributes;
            // Maps an Aukro category number to the provider's IDAuctionCategory, which is the
            // value AttributeColumn.IDCategory stores; it uses the categories as they are at this
            // moment.
            Dictionary<int, int> categories = new Dictionary<int, int>();
            for (int i = 0; i < _Provider.Categories.Count; i++)
            {
                AuctionCategory category = _Provider.Categories[i] as AuctionCategory;
                categories[category.IDCategory_Aukro] = category.IDAuctionCategory;
            }

            if (waitSet != null) waitSet("Aukro - atributy", attributes.Length);
            for (int i = 0; i < attributes.Length; i++)
            {
                AukroService.Attribute remote = attributes[i];
                AttributeColumn column = local.FindAttributeByID(remote.Fid);
                if (column == null)
                {
                    column = new AttributeColumn(_Core);
                    column.IDProvider = _Provider.IDProvider;
                    column.AuctionFID = remote.Fid;
                    // DefaultValue is taken from the service only when the column is created.
                    column.DefaultValue = remote.DefaultValue;
                    local.Add(column);
                }
                int idCategory;
                // An attribute whose category is not among the provider's categories becomes
                // general, with IDCategory set to Int32.MinValue.
                column.IDCategory = categories.TryGetValue(remote.CategoryId, out idCategory) ? idCategory : Int32.MinValue;
                column.IDType = remote.Type;
                column.Title = remote.Title;
                column.Description = remote.Description;
                column.Unit = remote.Unit;
                // Options are synced before Save, because the column's SaveAttrs saves them under
                // the column's key.
                UpdateOptions(column, remote.Options ?? new AukroService.AttributeOption[0]);
                column.Save();
                if (waitSetStep != null) waitSetStep(i + 1);
            }
            if (waitEnd != null) waitEnd();
        }

        private void UpdateOptions(AttributeColumn column, AukroService.AttributeOption[] options)
        {
            // Runs backwards so that Remove(i) does not shift indexes still to be visited; an
            // option whose value the service no longer lists is dropped.
            for (int i = column.Options.Count - 1; i >= 0; i--)
                if (Array.Find(options, o => o.Value == column.Options[i].Value) == null)
                    column.Options.Remove(i);
            // Options are matched by value, and Position follows the service's order: the first
            // option gets 0, the second 1.
            for (int i = 0; i < options.Length; i++)
            {
                AttributeColumnOption option = column.Options.FindOptionByValue(options[i].Value);
                if (option == null)
                {
                    option = new AttributeColumnOption(_Core);
                    option.Value = options[i].Value;
                    column.Options.Add(option);
                }
                option.Description = options[i].Description;
                option.Position = i;
            }
        }

        /// <summary>
        /// Propoji parametry aukci poskytovatele se sloupci atributu podle cisla atributu.
        /// </summary>
        public void RepairAuctionProperties()
        {
            // Runs a stored procedure with only the provider id, so the matching happens in the
            // database.
            _Core.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "spAukro_RepairAuctionProperties",
                new SqlParameter("@intIDProvider", _Provider.IDProvider));
        }
        #endregion

        #region aukce
        /// <summary>
        /// Vyplnene parametry aukce tak, jak se posilaji sluzbe.
        /// </summary>
        private static AukroService.AuctionField[] GetFields(Auction auction)
        {
            List<AukroService.AuctionField> fields = new List<AukroService.AuctionField>();
            for (int i = 0; i < auction.AuctionParameters.Count; i++)
            {
                AuctionProperty property = auction.AuctionParameters[i];
                // Empty values are left out, so the service sees only filled fields; each Fid is
                // taken from the property's IDProviderAttribute.
                if (!string.IsNullOrEmpty(property.Value))
                {
                    AukroService.AuctionField field = new AukroService.AuctionField();
                    field.Fid = property.IDProviderAttribute;
                    field.Value = property.Value;
                    fields.Add(field);
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// Overi aukci u sluzby; price je poplatek za vystaveni, message duvod odmitnuti.
        /// </summary>
        public bool verifikujAukci(Auction auction, out float price, out string message)
        {
            // The outputs are set first, so they hold 0 and empty text on every return path,
            // including after an exception.
            price = 0;
            message = string.Empty;
            try
            {
                AukroService.CheckResult result = _Service.CheckAuction(Session, GetFields(auction));
                // Price is read and cast to float even when the check fails.
                price = (float)result.Price;
                if (!result.Result)
                    message = result.Error;
                return result.Result;
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Vystavi aukci; pri uspechu ulozi cislo aukce v Aukru, stav, zacatek, konec, ceny a
        /// mnozstvi.
        /// </summary>
        public bool vystavAukci(Auction auction, out string errorCode)
        {
            errorCode = string.Empty;
            try
            {
                AukroService.NewAuctionResult result = _Service.NewAuction(Session, GetFields(auction), auction.IDAuction);
                if (!result.Result)
                {
                    errorCode = result.Error;
                    return false;
                }
                // The Aukro id must be stored before updateOnLocalAndServer runs, because that
                // call reads the state by this id. The start prices and quantity are copied from
                // the values the auction was offered with.
                auction.IDProviderAuction = result.AuctionId;
                auction.PriceStart = auction.StartPrice;
                auction.PriceBuyNow = auction.BuyNowPrice;
                auction.QuantityStart = auction.StartAmmount;
                // The listing succeeds only if the state read succeeds. The values set above are
                // saved by that call, so they stay unsaved when the state read fails.
                return updateOnLocalAndServer(auction);
            }
            catch (Exception e)
            {
                errorCode = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Nacte stav vystavene aukce ze sluzby (stav, aktualni cena, zbyvajici mnozstvi, zacatek a
        /// konec) a ulozi ho u aukce.
        /// </summary>
        public bool updateOnLocalAndServer(Auction auction)
        {
            // There is no try block here, so a login or transport failure throws to the caller. A
            // refused reply stores the error in VerifyMessage and returns false without saving.
            AukroService.AuctionStateResult state = _Service.GetAuctionState(Session, auction.IDProviderAuction);
            if (!state.Result)
            {
                auction.VerifyMessage = state.Error;
                return false;
            }
            auction.Status = state.Status;
            auction.PriceAct = state.Price;
            auction.QuantityAct = state.QuantityLeft;
            auction.Begin = state.Begin;
            auction.End = state.End;
            auction.Save();
            return true;
        }

        /// <summary>
        /// Zrusi vystavenou aukci u sluzby.
        /// </summary>
        public bool cancelAuction(Auction auction)
        {
            // Exceptions pass through to the caller; a refusal goes to CancelMessage, and the
            // auction is not saved in either case.
            AukroService.RequestResult result = _Service.CancelAuction(Session, auction.IDProviderAuction);
            if (!result.Result)
                auction.CancelMessage = result.Error;
            return result.Result;
        }
        #endregion

        #region obchody a zakazky
        /// <summary>
        /// Nacte obchody poskytovatele ze sluzby: ke kazdemu novemu vyhranemu obchodu zalozi obchod
        /// a zakazku na produkt aukce, u znamych obchodu zapise dalsi udalosti (vyplneni dodani,
        /// zaplaceni, zruseni).
        /// </summary>
        public AukroService.RequestResult generateOrders()
        {
            AukroService.RequestResult result = new AukroService.RequestResult();
            // Without login data the error is set, Result keeps its initial value and the service
            // is never called.
            if (_Provider == null || !_Provider.CheckFillLoginData())
            {
                result.Error = "loginempty";
                return result;
            }
            // Errors are collected instead of thrown: a failing deal is recorded as "dealId:
            // message", and the remaining deals still run.
            List<string> errors = new List<string>();
            try
            {
                AukroService.DealsResult deals = _Service.GetDeals(Session);
                CheckResult(deals);
                foreach (AukroService.Deal deal in deals.Deals ?? new AukroService.Deal[0])
                {
                    try
                    {
                        ProcessDeal(deal);
                    }
                    catch (Exception e)
                    {
                        errors.Add(string.Format("{0}: {1}", deal.DealId, e.Message));
                    }
                }
            }
            catch (Exception e)
            {
                errors.Add(e.Message);
            }
            // Example: two failing deals give Result false and two lines joined by a newline; with
            // no errors, Error is empty and Result is true.
            result.Result = errors.Count == 0;
            result.Error = string.Join(Environment.NewLine, errors.ToArray());
            return result;
        }

        private void ProcessDeal(AukroService.Deal deal)
        {
            AuctionDeal local = null;
            try
            {
                // A missing local deal is the normal case for a new win, so EdbItmNotExists is
                // swallowed and local stays null.
                local = new AuctionDeal(_Core, _Provider.IDProvider, (int)deal.DealId);
            }
            catch (Misc.Exceptions.EdbItmNotExists)
            {
            }

            // Events for known deals only record their time. A WIN for an existing deal, a later
            // event for a deal never won, and an unknown event type all return without saving.
            switch ((EnumDealType)deal.EventType)
            {
                case EnumDealType.WIN:
                    if (local != null)
                        return;
                    // The auction is looked up by provider and Aukro auction id; if it is missing,
                    // the exception aborts only this deal.
                    Auction auction = new Auction(_Core, _Provider.IDProvider, deal.AuctionId);
                    local = new AuctionDeal(_Core, _Provider);
                    local.Auction = auction;
                    local.DealAukroID = (int)deal.DealId;
                    local.BuyerAukroID = deal.BuyerId;
                    local.ObjectDescription = deal.BuyerLogin;
                    local.datetime_WIN = deal.Time;
                    local.Count = deal.Quantity;
                    local.UnitPrice = deal.Price;
                    // The order is created and saved before the deal, so a failure while saving
                    // the deal leaves an order with no deal.
                    local.Order = CreateOrder(local, deal);
                    break;
                case EnumDealType.DELIVERYFILL:
                    if (local == null) return;
                    local.datetime_DELIVERYFILL = deal.Time;
                    break;
                case EnumDealType.PAYD:
                    if (local == null) return;
                    local.datetime_PAYD = deal.Time;
                    break;
                case EnumDealType.CANCELED:
                    if (local == null) return;
                    local.datetime_CANCELED = deal.Time;
                    break;
                default:
                    return;
            }
            // EventType records the event handled last.
            local.EventType = (EnumDealType)deal.EventType;
            local.Save();
        }

        /// <summary>
        /// Zakazka kupujiciho na produkt aukce za cenu obchodu; adresa kupujiciho je fakturacni i
        /// dodaci.
        /// </summary>
        private Order CreateOrder(AuctionDeal auctionDeal, AukroService.Deal deal)
        {
            // One saved address record serves as both the invoice and the delivery address.
            Address address = new Address(_Core);
            address.Surname = deal.BuyerName;
            address.Email = deal.BuyerEmail;
            address.Street = deal.BuyerStreet;
            address.City = deal.BuyerCity;
            address.ZipCode = deal.BuyerPostCode;
            address.Save();

            Order order = _Core.CreateNewOrder();
            // Defaults are filled first and then overwritten with the auction data.
            order.PrefillValues();
            order.Currency = _Core.PriceModule.DefaultCurrency;
            order.AuctionProvider = _Provider;
            order.IDAuctionTransaction = (int)deal.DealId;
            order.InvoiceAddress = address;
            order.DeliveryAddress = address;
            order.Comment = string.Format("{0} {1}: {2}", _Provider.Name, deal.AuctionId, deal.BuyerLogin);

            Product product = auctionDeal.Auction.Product;
            OrderedProduct item = order.AddNewOrderedProduct();
            item.Product = product;
            item.Pieces = auctionDeal.Count;
            // cena obchodu je s DPH; bez DPH podle sazby produktu
            CountryVATRate vat = product == null ? null : product.GetActiveVatRateForProduct();
            PriceModule.CalcPrice price = new PriceModule.CalcPrice(_Core, order.Currency, vat);
            // int.MinValue marks the net price as unset, so the calculation starts from the deal's
            // gross unit price.
            price.Value = int.MinValue;
            price.ValueWithVat = auctionDeal.UnitPrice;
            price.CalculatePricesForVat(vat);
            item.PiecePrice = price.Value;
            item.PiecePriceWithVAT = price.ValueWithVat;
            // Example: 3 pieces at 100 net and 121 gross give totals of 300 and 363.
            item.AllPiecesPrice = item.Pieces * price.Value;
            item.AllPiecesPriceWithVAT = item.Pieces * price.ValueWithVat;
            // Without a product, the name, catalogue number, unit and VAT fields are not set; only
            // the pieces and prices are.
            if (product != null)
            {
                item.NameForMerch = item.Name = product.Name;
                item.CatalogueNumber = product.CatalogueNumber;
                item.MeasurementUnit = product.MeasurementUnit;
                item.VATRate = product.VATRate;
                item.VATRateValue = product.VatRateValue;
            }
            // Every merchant and customer total, with and without payment, is set to ItemSumPrice,
            // so no separate payment amount is added.
            order.MerchantPrice = order.MerchantPriceAndPayment = order.CustomerPrice = order.CustomerPriceAndPayment = order.ItemSumPrice;
            order.MerchantPriceWithVAT = order.MerchantPriceAndPaymentWithVAT = order.CustomerPriceWithVAT = order.CustomerPriceAndPaymentWithVAT = order.ItemSumPriceWithVat;
            order.Save();
            return order;
        }
        #endregion

        #region obrazky
        /// <summary>
        /// Obrazek z textu parametru aukce (base64); prazdny text nema obrazek.
        /// </summary>
        public static Image getImageFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            // Invalid base64 throws from Convert. The stream stays open because a GDI+ image reads
            // from its source stream for its whole lifetime.
            return Image.FromStream(new MemoryStream(Convert.FromBase64String(value)));
        }

        /// <summary>
        /// Obrazek jako JPEG v base64 o nejvyse maxSize bajtech: snizuje kvalitu, pak zmensuje (az
        /// na jediny bod).
        /// </summary>
        public static string get50kStringImg(Image image, int maxSize)
        {
            if (image == null)
                return null;
            // Picks the JPEG encoder from the installed GDI+ encoders.
            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            Image current = image;
            while (true)
            {
                byte[] data = null;
                // Tries qualities 90, 70, 50 and 30 and returns the first encoding that fits
                // within maxSize.
                for (long quality = 90; quality >= 30; quality -= 20)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        EncoderParameters parameters = new EncoderParameters(1);
                        parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                        current.Save(stream, jpeg, parameters);
                        data = stream.ToArray();
                    }
                    if (data.Length <= maxSize)
                        return Convert.ToBase64String(data);
                }
                // At 1x1 pixel the last encoding is returned even if it still exceeds maxSize,
                // which is what ends the loop.
                if (current.Width == 1 && current.Height == 1)
                    return Convert.ToBase64String(data);
                // Each round shrinks both sides to three quarters, but never below 1; for example,
                // 800x600 becomes 600x450 and then 450x337.
                int width = Math.Max(1, current.Width * 3 / 4), height = Math.Max(1, current.Height * 3 / 4);
                Bitmap smaller = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(smaller))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(current, 0, 0, width, height);
                }
                // The caller's image is only read; each round works on the newest reduced copy.
                current = smaller;
            }
        }
        #endregion
    }
}
