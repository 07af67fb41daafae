/*
 * Fills a read-only order detail view from an Order and renders the ordered products as HTML into
 * an embedded browser. The constructor localizes every caption once; after that, ShowOrderDetails
 * is the single entry point and can be called again for each selected order. It fills the header,
 * dates, status, addresses, prices, payment and delivery blocks, and the comment. It then calls
 * ShowOptionalFields and ShowOrderedProducts, and shows or hides the auction source. The
 * ShowProducts flag is set only while ShowOrderedProducts runs, and wbOrderedProducts_Navigating
 * reads it to decide whether to intercept a navigation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Frames;

namespace Quaretix.InShop.Designer.Modules.Orders {
    public partial class OrderDetail : UserControl {

        /// <summary>
        /// Created lazily on the first ShowOrderedProducts call and reused for every later order,
        /// so its Script URL is computed from configuration only once.
        /// </summary>
        private OrderedProductsHTMLRenderer renderer;
        /// <summary>
        /// Maps order, payment and delivery state codes to the icons shown beside each status
        /// field.
        /// </summary>
        private StatusImagesProvider statusImagesProvider;
        /// <summary>
        /// True only inside ShowOrderedProducts (reset in its finally block); the Navigating
        /// handler skips its link interception while this is true.
        /// </summary>
        private bool ShowProducts = false;

        /// <summary>
        /// InitializeComponent must run first because every following line writes into controls it
        /// creates, and the infrastructure field must be set before any GetString call reads it.
        /// Some labels are assigned more than once in this sequence, and the last assignment is the
        /// one that stays visible.
        /// </summary>
        public OrderDetail(DesignerInfrastructure infrastructure) {
            InitializeComponent();

            this.infrastructure = infrastructure;

            gpParameters.Text = infrastructure.LanguageManager.GetString(StringId.rightModuleInfoParameters);
            leCreatedOn.LabelText = infrastructure.LanguageManager.GetString(StringId.orderCreateOn);
            leAccepted.LabelText = infrastructure.LanguageManager.GetString(StringId.orderAcceptedOn);
            leExecuted.LabelText = infrastructure.LanguageManager.GetString(StringId.orderExecutedOn);
            leStatus.LabelText = infrastructure.LanguageManager.GetString(StringId.orderState);
            leCancelled.LabelText = infrastructure.LanguageManager.GetString(StringId.orderCancelled);
            leAccounted.LabelText = infrastructure.LanguageManager.GetString(StringId.orderAccouted);
            gpInvoiceAddress.Text = infrastructure.LanguageManager.GetString(StringId.rightModuleInfoBillingAdress);
            lePreorder.LabelText = infrastructure.LanguageManager.GetString(StringId.preorder);
            gpDeliveryAddress.Text = infrastructure.LanguageManager.GetString(StringId.rightModuleInfoDispatchAddress);
            gpPrices.Text = infrastructure.LanguageManager.GetString(StringId.purchasePrice);
            leMerchantPrice.LabelText = infrastructure.LanguageManager.GetString(StringId.orderMerchandise);
            leMerchantPriceVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderMerchandiseVATRate);
            leMerchantPriceAndPayment.LabelText = infrastructure.LanguageManager.GetString(StringId.orderMerchandiseAndPayment);
            leMerchantPriceAndPaymentVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderMerchandiseAndPaymentVATRate);
            gpPayment.Text = infrastructure.LanguageManager.GetString(StringId.payInfoPayment);
            lePayment.LabelText = infrastructure.LanguageManager.GetString(StringId.payInfoPaymentCash);
            lePaymentPrice.LabelText = leDeliveryMethodPrice.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentPrice);
            lePaymentPriceVAT.LabelText = leDeliveryMethodPriceVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentPriceVAT);
            lePaymentVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentVATRate);
            leDeliveryMethod.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethod);

            lePaymentIssued.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentIssued);
            lePaymentAccepted.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentAccepted);
            leVarSymbol.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentVarSymbol);
            lePaymentStatus.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentStatus);

            gpDeliveryMethod.Text = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodHeader);
            leDeliveryMethod.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodName);
            leDeliveryMethodStatus.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodStatus);
            leDeliveryMethodPrice.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodPrice);
            leDeliveryMethodPriceVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodPriceVAT);
            ulPostage.Text = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodPostage);
            ulPacking.Text = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodPacking);
            lePostagePrice.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentPostagePrice);
            lePostagePriceVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderPaymentPostagePriceVAT);
            lePostageVAT.LabelText = lePackingVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodVATRate);
            lePackingPrice.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodPackingPrice);
            lePackingPriceVAT.LabelText = infrastructure.LanguageManager.GetString(StringId.orderDeliveryMethodPackingVATRate);

            gpComment.Text = infrastructure.LanguageManager.GetString(StringId.purchaseComment);

            // Theming runs after all captions are set, over the whole control tree built by
            // InitializeComponent.
            ThemeColorManager.ThemeForm(this);

            statusImagesProvider = new StatusImagesProvider();
        }


        /// <summary>
        /// Retruns status text from Order.DeliveryState
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private string GetDeliveryStatusText(EnumDeliveryState state) {
            // Maps the four known delivery states to localized text; any other value, including an
            // unset one, falls to the string behind the emptyString id.
            switch (state) {
                case EnumDeliveryState.WAITINGFOREXPEDITION: {
                    return infrastructure.LanguageManager.GetString(StringId.deliveryNew);
                }
                case EnumDeliveryState.EXPEDITED: {
                    return infrastructure.LanguageManager.GetString(StringId.deliveryReceived);
                }
                case EnumDeliveryState.ONTHEROAD: {
                    return infrastructure.LanguageManager.GetString(StringId.deliveryAccepted);
                }
                case EnumDeliveryState.DELIVERED: {
                    return infrastructure.LanguageManager.GetString(StringId.deliveryDelivered);
                }
                default: {
                    return infrastructure.LanguageManager.GetString(StringId.emptyString);
                }
            }
        }


        /// <summary>
        /// Shows order details
        /// </summary>
        /// <param name="order">Order to be shown</param>
        public void ShowOrderDetails(Order order) {
            // A null order hides the entire client area instead of clearing each field. A later
            // non-null call makes it visible again at the end of the method.
            if (order == null) {
                pnlClientArea.Visible = false;
                return;
            }

            pbImage.Image = Properties.Resources.cube_yellow_32;
            // The header reads "number - name". With no delivery address, Trim drops the trailing
            // space, so number 123 gives "123 -".
            if (order.DeliveryAddress != null)
                tbItemName.Text = string.Format("{0} - {1}", order.DocumentNumber, order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.NAME)).Trim();
            else
                tbItemName.Text = string.Format("{0} - {1}", order.DocumentNumber, string.Empty).Trim();
            // A guest suffix is appended only when the ordering account's UniqueID equals the
            // literal guest ID; a null account skips it.
            if (order.OrderingAccount != null && order.OrderingAccount.UniqueID == "ACCOUNT_GUEST")
                tbItemName.Text += " - " + infrastructure.LanguageManager.GetString(StringId.accountQuest);

            // DateTime.MinValue marks a date that is not set. The overload without a fourth
            // argument shows the generic not-filled text in gray, and the others show a
            // state-specific gray message.
            PutValueToTextBox(leCreatedOn, order.CreatedOn.ToString(), order.CreatedOn == DateTime.MinValue);
            PutValueToTextBox(leAccepted, order.AcceptedOn.ToString(), order.AcceptedOn == DateTime.MinValue, infrastructure.LanguageManager.GetString(StringId.orderNotAccepted));
            PutValueToTextBox(leExecuted, order.ExecutedOn.ToString(), order.ExecutedOn == DateTime.MinValue, infrastructure.LanguageManager.GetString(StringId.orderNotFinished));
            // The raw OrderState value is cast to EnumOrderState for the text, while the icon
            // lookup receives the uncast value.
            leStatus.Text = OrdersCodebookEdit.GetOrderStatusText((EnumOrderState)order.OrderState);
            pbOrderStatus.Image = statusImagesProvider.GetOrderStateImage(order.OrderState);
            leCancelled.Text = order.CancelRequested ? infrastructure.LanguageManager.GetString(StringId.yes) : infrastructure.LanguageManager.GetString(StringId.no);
            leAccounted.Text = order.Accounted ? infrastructure.LanguageManager.GetString(StringId.yes) : infrastructure.LanguageManager.GetString(StringId.no);
            lePreorder.Text = order.PreOrder ? infrastructure.LanguageManager.GetString(StringId.yes) : infrastructure.LanguageManager.GetString(StringId.no);

            // The full formatted address is used first. If that comes back empty, the name-only
            // format is used, so an address holding just a name still shows something.
            if (order.DeliveryAddress != null) {
                tbDeliveryAddress.Text = order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.FULLADDRESS);
                if (string.IsNullOrEmpty(tbDeliveryAddress.Text))
                    tbDeliveryAddress.Text = order.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.NAME);
            }

            // Builds an extra line "email<TAB>phone", where each part appears only if present. The
            // line is appended after a CRLF whether or not DeliveryAddress exists; with both parts
            // missing, only an empty line is added.
            string s = (order.DeliveryAddress != null && !string.IsNullOrEmpty(order.DeliveryAddress.Email)) ? InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.addEmail) + order.DeliveryAddress.Email + "\t" : string.Empty;
            s += (order.DeliveryAddress != null && !string.IsNullOrEmpty(order.DeliveryAddress.Phone)) ? InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.addPhone) + order.DeliveryAddress.Phone : string.Empty;
            tbDeliveryAddress.Text += "\r\n" + s;

            // Fallback chain for the invoice box. First the order's own invoice address, then the
            // account subject's invoice address, then its contact address, and finally a copy of
            // the delivery text when the order has no invoice address ID (int.MinValue). Only the
            // two subject branches append an email/phone line. If no branch matches, the box keeps
            // its previous text.
            if (order.InvoiceAddress != null) {
                tbInvoiceAddress.Text = order.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.FULLADDRESS);
                if (string.IsNullOrEmpty(tbInvoiceAddress.Text))
                    tbInvoiceAddress.Text = order.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.NAME);
            } else if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.IDInvoiceAddress != int.MinValue) {
                tbInvoiceAddress.Text = order.OrderingAccount.Subject.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.FULLADDRESS);
                if (string.IsNullOrEmpty(tbInvoiceAddress.Text))
                    tbInvoiceAddress.Text = order.OrderingAccount.Subject.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.NAME);
                s = string.IsNullOrEmpty(order.OrderingAccount.Subject.InvoiceAddress.Email) ? string.Empty : InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.addEmail) + order.OrderingAccount.Subject.InvoiceAddress.Email + "\t";
                s += string.IsNullOrEmpty(order.OrderingAccount.Subject.InvoiceAddress.Phone) ? string.Empty : InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.addPhone) + order.OrderingAccount.Subject.InvoiceAddress.Phone;
                tbInvoiceAddress.Text += "\r\n" + s;
            } else if (order.OrderingAccount != null && order.OrderingAccount.Subject != null && order.OrderingAccount.Subject.IDContactAddress != int.MinValue) {
                tbInvoiceAddress.Text = order.OrderingAccount.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.FULLADDRESS);
                if (string.IsNullOrEmpty(tbInvoiceAddress.Text))
                    tbInvoiceAddress.Text = order.OrderingAccount.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.NAME);
                s = string.IsNullOrEmpty(order.OrderingAccount.Subject.ContactAddress.Email) ? string.Empty : InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.addEmail) + order.OrderingAccount.Subject.ContactAddress.Email + "\t";
                s += string.IsNullOrEmpty(order.OrderingAccount.Subject.ContactAddress.Phone) ? string.Empty : InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.addPhone) + order.OrderingAccount.Subject.ContactAddress.Phone;
                tbInvoiceAddress.Text += "\r\n" + s;
            } else if (order.IDInvoiceAddress == int.MinValue) {
                // Copies the already-built delivery text, including its appended email/phone line.
                tbInvoiceAddress.Text = tbDeliveryAddress.Text;
            }

            // All four totals are formatted by the order's currency, so Currency must be non-null
            // for any order reaching this point.
            leMerchantPrice.Text = order.Currency.FormatPrice(order.MerchantPrice);
            leMerchantPriceVAT.Text = order.Currency.FormatPrice(order.MerchantPriceWithVAT);
            leMerchantPriceAndPayment.Text = order.Currency.FormatPrice(order.MerchantPriceAndPayment);
            leMerchantPriceAndPaymentVAT.Text = order.Currency.FormatPrice(order.MerchantPriceAndPaymentWithVAT);

            // With a payment method, its name, fee, fee with VAT and rate are shown with normal
            // background. Without one, the method field turns salmon and shows the not-assigned
            // text, and the three price fields show "-".
            if (order.SelectedPaymentMethod != null) {
                lePayment.Text = order.SelectedPaymentMethod == null ? string.Empty : order.SelectedPaymentMethod.NameForMerch;
                // Copies the background from a sibling field, which undoes the salmon color a
                // previous order without a payment method may have left.
                lePayment.BackColor = lePaymentPrice.BackColor;
                lePaymentPrice.Text = order.Currency.FormatPrice(order.SelectedPaymentMethod.Fee);
                lePaymentPriceVAT.Text = order.Currency.FormatPrice(order.SelectedPaymentMethod.FeeWithVAT);
                // int.MinValue means no rate is set and is shown as "0%"; a rate of 21 gives
                // "21%".
                lePaymentVAT.Text = (order.SelectedPaymentMethod.VATRate == int.MinValue ? "0" : order.SelectedPaymentMethod.VATRate.ToString()) + "%";

                PutValueToTextBox(lePaymentIssued, order.SelectedPaymentMethod.PaymentIssuedOn.ToString(), order.SelectedPaymentMethod.PaymentIssuedOn == DateTime.MinValue, infrastructure.LanguageManager.GetString(StringId.orderPaymentNotIssued));
                PutValueToTextBox(lePaymentAccepted, order.SelectedPaymentMethod.PaymentAcceptedOn.ToString(), order.SelectedPaymentMethod.PaymentAcceptedOn == DateTime.MinValue, infrastructure.LanguageManager.GetString(StringId.orderPaymentNotAccepted));
                // A blank or whitespace-only variable symbol shows the generic not-filled text in
                // gray.
                PutValueToTextBox(leVarSymbol, order.SelectedPaymentMethod.VarSymbol, order.SelectedPaymentMethod.VarSymbol.Trim() == string.Empty);
                s = OrdersCodebookEdit.GetPaymentStatusText((EnumPaymentState)order.SelectedPaymentMethod.PaymentState);
                pbPaymentStatus.Image = statusImagesProvider.GetPaymentStateImage(order.SelectedPaymentMethod.PaymentState);
                // The status text is grayed out when the code maps it to an empty string.
                PutValueToTextBox(lePaymentStatus, s, s == string.Empty, infrastructure.LanguageManager.GetString(StringId.emptyString));
            } else {
                lePayment.Text = infrastructure.LanguageManager.GetString(StringId.notAssigned);
                lePayment.BackColor = Color.Salmon;
                lePaymentPrice.Text = lePaymentPriceVAT.Text = lePaymentVAT.Text = "-";
            }

            // Same shape as the payment block. A selected delivery method fills the name, totals,
            // pickup point, status with icon, and the separate postage and packing rows; without
            // one, every price and rate field shows "-" and the name field turns salmon.
            if (order.SelectedDeliveryMethod != null) {
                leDeliveryMethod.Text = order.SelectedDeliveryMethod.NameForMerch;
                leDeliveryMethod.BackColor = leDeliveryMethodPrice.BackColor;
                leDeliveryMethodPrice.Text = order.Currency.FormatPrice(order.SelectedDeliveryMethod.SumPrice);
                leDeliveryMethodPriceVAT.Text = order.Currency.FormatPrice(order.SelectedDeliveryMethod.SumPriceWithVAT);
                lblDeliveryPointName.Text = order.SelectedDeliveryMethod.DeliveryPointName;
                // The delivery status is never grayed out; an unknown state still passes through
                // GetDeliveryStatusText and shows its default text.
                PutValueToTextBox(leDeliveryMethodStatus, GetDeliveryStatusText((EnumDeliveryState)order.SelectedDeliveryMethod.DeliveryState), false);
                pbDeliveryStatus.Image = statusImagesProvider.GetDeliveryStateImage(order.SelectedDeliveryMethod.DeliveryState);

                lePostagePrice.Text = order.Currency.FormatPrice(order.SelectedDeliveryMethod.PostagePrice);
                lePostagePriceVAT.Text = order.Currency.FormatPrice(order.SelectedDeliveryMethod.PostagePriceWithVAT);
                // The 0d literal keeps both arms of the conditional numeric, so an unset rate
                // (int.MinValue) is printed as "0%".
                lePostageVAT.Text = string.Format("{0}%", order.SelectedDeliveryMethod.PostageVATRate == int.MinValue ? 0d : order.SelectedDeliveryMethod.PostageVATRate);

                lePackingPrice.Text = order.Currency.FormatPrice(order.SelectedDeliveryMethod.PackingPrice);
                lePackingPriceVAT.Text = order.Currency.FormatPrice(order.SelectedDeliveryMethod.PackingPriceWithVAT);
                lePackingVAT.Text = string.Format("{0}%", order.SelectedDeliveryMethod.PackingVATRate == int.MinValue ? 0d : order.SelectedDeliveryMethod.PackingVATRate);
            } else {
                leDeliveryMethod.Text = infrastructure.LanguageManager.GetString(StringId.notAssigned);
                leDeliveryMethod.BackColor = Color.Salmon;
                leDeliveryMethodPrice.Text = leDeliveryMethodPriceVAT.Text = lePostagePrice.Text = lePostagePriceVAT.Text = lePostageVAT.Text = lePackingPrice.Text = lePackingPriceVAT.Text = lePackingVAT.Text = "-";
            }

            // A comment of only whitespace counts as empty and hides the comment panel, so the
            // products section moves up.
            if (order.Comment.Trim() != string.Empty) {
                tbComment.Text = order.Comment;
                pnlComment.Visible = true;
            } else
                pnlComment.Visible = false;

            // Visibility is restored before the optional fields and products are filled, so a
            // previous null call does not leave them hidden.
            pnlClientArea.Visible = true;
            ShowOptionalFields(order);
            ShowOrderedProducts(order);

            // parametry zakazky
            switch (order.AuctionProviderUID) {
                // Two provider UIDs each show their own logo and the link label: one with the
                // auction transaction ID, the other with a localized caption. Any other UID,
                // including null, hides both controls.
                case "AUKRO_CZ_PROVIDER":
                    pbAuctionProvider.Visible = true;
                    lbAuctionTransaction.Visible = true;
                    pbAuctionProvider.Image = Properties.Resources.aukro32x32;
                    lbAuctionTransaction.Text = $"ID: {order.IDAuctionTransaction}";
                    break;
                case "HEUREKA_CZ_PROVIDER":
                    pbAuctionProvider.Visible = true;
                    pbAuctionProvider.Image = Properties.Resources.heureka;
                    lbAuctionTransaction.Visible = true;
                    // The second assignment overwrites this one, so the localized caption is what
                    // the label shows.
                    lbAuctionTransaction.Text = string.Empty; // nema ID
                    lbAuctionTransaction.Text = this.infrastructure.LanguageManager.GetString(StringId.auctionProvider);
                    break;
                default:
                    pbAuctionProvider.Visible = false;
                    lbAuctionTransaction.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Created on first use and kept for the life of this control; each later order only
        /// refreshes its contents.
        /// </summary>
        private OptionalFieldsView orderOptionalFieldsView;
        /// <summary>
        /// Set once in the constructor; every GetString call in this class except those through
        /// InstanceInfo goes through it.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// Displays order optional fields 
        /// </summary>
        /// <param name="order"></param>
        private void ShowOptionalFields(Order order) {
            // The view is docked to fill pnlOptionalFields and added only once, so repeated calls
            // never stack duplicate views.
            if (orderOptionalFieldsView == null && orderOptionalFieldsView == null) {
                orderOptionalFieldsView = new OptionalFieldsView(InstanceInfo.Infrastructure);
                orderOptionalFieldsView.Dock = DockStyle.Fill;
                pnlOptionalFields.Controls.Add(orderOptionalFieldsView);
            }

            orderOptionalFieldsView.ShowOrderOptionalFields(order);
            // The panel stays hidden when the order has no optional fields, which removes its
            // reserved height from the docked layout.
            pnlOptionalFields.Visible = order.OrderOptionalFields.Count > 0;
        }

        /// <summary>
        /// Receives AVLabeledEdit fields as TextBox. When grayText is true, the stored value is
        /// ignored and the localized not-filled text is shown in the system gray color.
        /// </summary>
        private void PutValueToTextBox(TextBox tb, string value, bool grayText) {
            tb.Text = grayText ? infrastructure.LanguageManager.GetString(StringId.notFilled) : value;
            tb.ForeColor = grayText ? SystemColors.GrayText : SystemColors.ControlText;
        }

        /// <summary>
        /// Same as above, but the caller supplies the placeholder text. Passing an empty
        /// placeholder blanks the field while still graying it.
        /// </summary>
        private void PutValueToTextBox(TextBox tb, string value, bool grayText, string nullValue) {
            tb.Text = grayText ? nullValue : value;
            tb.ForeColor = grayText ? SystemColors.GrayText : SystemColors.ControlText;
        }

        /// <summary>
        /// Keeps the left column of the first two rows at half the client width; with a 697-pixel
        /// client area, both panels become 348 wide (integer division). The docked Fill panels to
        /// their right take the rest.
        /// </summary>
        private void pnlClientArea_Resize(object sender, EventArgs e) {
            pnlParams.Width = pnlClientArea.Width / 2;
            pnlPrices.Width = pnlClientArea.Width / 2;
        }


        /// <summary>
        /// Creates HTML for ordered products and sends it to WebBrowser
        /// </summary>
        /// <param name="order">Order to be displayed</param>
        private void ShowOrderedProducts(Order order) {
            // Raised before DocumentText is assigned below and cleared in finally, even when
            // rendering throws.
            ShowProducts = true;

            try {

                if (renderer == null) {
                    renderer = new OrderedProductsHTMLRenderer();

                    // The config section name ends with the warehouse index, e.g. index 2 gives
                    // "Shop.Connection.2". When that section is missing, Script keeps whatever
                    // default the renderer has.
                    String key = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
                    if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(key)) {
                        renderer.Script = InstanceInfo.Infrastructure.ConfigManager.ReadValue(key, "WWWAddress");
                        // Turns the configured host into a product search URL ending in the
                        // catalogue-number parameter. It contains "dosearch", the marker the
                        // Navigating handler looks for.
                        renderer.Script = "http://" + renderer.Script + "/inshop/scripts/shop.aspx?action=dosearch&productcataloguenumber=";
                    }
                }

                // The column list and its header captions are computed once for the whole order,
                // so every product row gets the same number of extra columns in the same order.
                List<DynamicParametersEnum> dynamicParamtersToShow = GetDynamicParametersToShow(order.OrderedProducts);
                List<string> headerCultureDependentAttributes = GetDynamicHeaderParameters(order.OrderedProducts, dynamicParamtersToShow);
                // The renderer is fed in strict order: BeginRender, one header, then for each
                // product its row, its decided properties and its component groups, and finally
                // EndRender before InnerHTML is read.
                renderer.BeginRender();
                renderer.AddHeader(infrastructure.LanguageManager.GetString(StringId.orderedProductsCode),
                                   infrastructure.LanguageManager.GetString(StringId.orderedProductsName),
                                   infrastructure.LanguageManager.GetString(StringId.orderedProductsQuantity),
                                   infrastructure.LanguageManager.GetString(StringId.orderedProductsPiecePriceWithVAT),
                                   infrastructure.LanguageManager.GetString(StringId.orderedProductsPiecePrice),
                                   infrastructure.LanguageManager.GetString(StringId.orderedProductsVATRate),
                                   infrastructure.LanguageManager.GetString(StringId.orderedProductsSumPriceWithVAT),
                                   infrastructure.LanguageManager.GetString(StringId.orderedProductsSumPrice),
                                   dynamicParamtersToShow,
                                   headerCultureDependentAttributes);

                for (int i = 0; i < order.OrderedProducts.Count; i++) {
                    OrderedProduct orderedProduct = order.OrderedProducts[i];
                    List<string> dynamicParameters = GetDynamicParameters(orderedProduct, dynamicParamtersToShow);
                    string perc = "%";
                    // An unset rate leaves the cell as a bare "%"; a rate of 15 gives "15%".
                    if (orderedProduct.VATRateValue != int.MinValue)
                        perc = string.Format("{0}%", orderedProduct.VATRateValue);
                    renderer.AddProduct(orderedProduct.IDProduct,
                                        orderedProduct.NameForMerch,
                                        orderedProduct.CatalogueNumber,
                                        string.Format("{0} {1}", orderedProduct.Pieces, orderedProduct.OrderedProductBase.MeasurementUnit),
                                        order.Currency.FormatPrice(orderedProduct.PiecePrice),
                                        order.Currency.FormatPrice(orderedProduct.PiecePriceWithVAT),
                                        perc,
                                        order.Currency.FormatPrice(orderedProduct.AllPiecesPrice),
                        order.Currency.FormatPrice(orderedProduct.AllPiecesPriceWithVAT),
                        orderedProduct.BuyedForPoints,
                        orderedProduct.PriceInPoints,
                        dynamicParamtersToShow,
                        dynamicParameters);

                    string sv;
                    for (int d = 0; d < orderedProduct.OrderedProductBase.DecidedProductProperties.Count; d++) {
                        sv = string.Empty;
                        object val = orderedProduct.OrderedProductBase.DecidedProductProperties[d].ValueForMerch;
                        // Boolean property values are shown as localized yes or no. Any other
                        // value uses ToString, so ValueForMerch must not be null here.
                        if (val.GetType() == typeof(bool))
                            sv = (bool)val ? infrastructure.LanguageManager.GetString(StringId.yes) : infrastructure.LanguageManager.GetString(StringId.no);
                        else
                            sv = val.ToString();
                        // The merchant-facing property name is preferred; when it is empty, the
                        // customer-facing name is used.
                        string name = string.IsNullOrEmpty(orderedProduct.OrderedProductBase.DecidedProductProperties[d].PropertyNameForMerch) ?
                            orderedProduct.OrderedProductBase.DecidedProductProperties[d].PropertyNameForCust : orderedProduct.OrderedProductBase.DecidedProductProperties[d].PropertyNameForMerch;
                        // The false flag marks these as properties of the main product row;
                        // component properties below pass true.
                        renderer.AddProperty(name, sv, false);
                    }

                    // Components are grouped by IDComponentGroup, keeping the original index of
                    // each member. For group IDs [5, 7, 5], the table holds 5 → [0, 2] and 7 →
                    // [1]. Hashtable does not guarantee key order, so groups may not render in
                    // input order, although members within a group do.
                    if (orderedProduct.ComponentOfOrderedProducts.Count > 0) {
                        Hashtable sortedComponents = new Hashtable();
                        for (int iComponet = 0; iComponet < orderedProduct.ComponentOfOrderedProducts.Count; iComponet++) {
                            List<int> idxList = sortedComponents[orderedProduct.ComponentOfOrderedProducts[iComponet].IDComponentGroup] as List<int>;
                            if (idxList == null) {
                                idxList = new List<int>();
                                sortedComponents.Add(orderedProduct.ComponentOfOrderedProducts[iComponet].IDComponentGroup, idxList);
                            }
                            idxList.Add(iComponet);
                        }
                        foreach (int iGroup in sortedComponents.Keys) {
                            // The group heading is taken from the first member of the group, since
                            // all members share the same group.
                            ComponentOfOrderedProduct comonent = orderedProduct.ComponentOfOrderedProducts[((List<int>)sortedComponents[iGroup])[0]];
                            renderer.AddComponentGroup(comonent.ComponentGroupNameForMerch);
                            List<int> prodIdxs = (List<int>)sortedComponents[iGroup];
                            for (int iComponent = 0; iComponent < prodIdxs.Count; iComponent++) {
                                comonent = orderedProduct.ComponentOfOrderedProducts[prodIdxs[iComponent]];
                                renderer.AddComponent(comonent.IDProduct,
                                                      comonent.OrderedProductBase.ProductNameForMerch,
                                                      comonent.OrderedProductBase.CatalogueNumber,
                                                      string.Format("{0} {1}", comonent.OrderedProductBase.Pieces, orderedProduct.OrderedProductBase.MeasurementUnit),
                                                      order.Currency.FormatPrice(comonent.OrderedProductBase.PiecePrice),
                                                      order.Currency.FormatPrice(comonent.OrderedProductBase.PiecePriceWithVAT),
                                                      string.Format("{0}%", comonent.OrderedProductBase.VATRateValue),
                                                      order.Currency.FormatPrice(comonent.OrderedProductBase.AllPiecesPrice),
                                                      order.Currency.FormatPrice(comonent.OrderedProductBase.AllPiecesPriceWithVAT)
                                    );

                                for (int d = 0; d < comonent.OrderedProductBase.DecidedProductProperties.Count; d++) {
                                    sv = string.Empty;
                                    object val = comonent.OrderedProductBase.DecidedProductProperties[d].ValueForMerch;
                                    if (val.GetType() == typeof(bool))
                                        sv = (bool)val ? infrastructure.LanguageManager.GetString(StringId.yes) : infrastructure.LanguageManager.GetString(StringId.no);
                                    else
                                        sv = val.ToString();
                                    // Component properties always use the merchant-facing name,
                                    // without the customer-name fallback the main product uses.
                                    renderer.AddProperty(comonent.OrderedProductBase.DecidedProductProperties[d].PropertyNameForMerch, sv, true);
                                }
                            }
                        }
                    }
                }

                renderer.EndRender();
                // Setting DocumentText makes the browser load the generated page, which raises the
                // Navigating event.
                wbOrderedProducts.DocumentText = renderer.InnerHTML;
            } finally {
                ShowProducts = false;
            }
        }

        /// <summary>
        /// Collects each extra field that is non-empty on at least one product, without duplicates,
        /// in the order each is first found. If product 1 has only UserField1 and product 2 has
        /// EAN, the result is [UserField1, EAN].
        /// </summary>
        private List<DynamicParametersEnum> GetDynamicParametersToShow(OrderedProductCollection orderedProductCollection) {
            List<DynamicParametersEnum> retVal = new List<DynamicParametersEnum>();
            try {
                foreach (OrderedProduct orderedProduct in orderedProductCollection) {
                    if (!string.IsNullOrEmpty(orderedProduct.EAN))
                        if (!retVal.Contains(DynamicParametersEnum.EAN))
                            retVal.Add(DynamicParametersEnum.EAN);

                    if (!string.IsNullOrEmpty(orderedProduct.ProductNo))
                        if (!retVal.Contains(DynamicParametersEnum.ProductNo))
                            retVal.Add(DynamicParametersEnum.ProductNo);

                    if (!string.IsNullOrEmpty(orderedProduct.UserField1))
                        if (!retVal.Contains(DynamicParametersEnum.UserField1))
                            retVal.Add(DynamicParametersEnum.UserField1);

                    if (!string.IsNullOrEmpty(orderedProduct.UserField2))
                        if (!retVal.Contains(DynamicParametersEnum.UserField2))
                            retVal.Add(DynamicParametersEnum.UserField2);

                    if (!string.IsNullOrEmpty(orderedProduct.UserField3))
                        if (!retVal.Contains(DynamicParametersEnum.UserField3))
                            retVal.Add(DynamicParametersEnum.UserField3);
                }
            } catch (Exception ex) {
                // Any exception is logged and the fields collected so far are still returned, so
                // rendering goes on with fewer columns.
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return retVal;
        }

        /// <summary>
        /// Produces one localized caption per selected field, in the same order as
        /// dynamicParamtersToShow so captions line up with row values. The three user fields share
        /// one format string, filled with 1, 2 or 3.
        /// </summary>
        private List<string> GetDynamicHeaderParameters(OrderedProductCollection orderedProductCollection, List<DynamicParametersEnum> dynamicParamtersToShow) {
            List<string> retVal = new List<string>();
            try {
                foreach (DynamicParametersEnum dynamicParametersEnum in dynamicParamtersToShow) {
                    switch (dynamicParametersEnum) {
                        case DynamicParametersEnum.EAN:
                            retVal.Add(infrastructure.LanguageManager.GetString(StringId.productEAN));
                            break;
                        case DynamicParametersEnum.ProductNo:
                            retVal.Add(infrastructure.LanguageManager.GetString(StringId.productNo));
                            break;
                        case DynamicParametersEnum.UserField1:
                            retVal.Add(string.Format(infrastructure.LanguageManager.GetString(StringId.productUserField), 1));
                            break;
                        case DynamicParametersEnum.UserField2:
                            retVal.Add(string.Format(infrastructure.LanguageManager.GetString(StringId.productUserField), 2));
                            break;
                        case DynamicParametersEnum.UserField3:
                            retVal.Add(string.Format(infrastructure.LanguageManager.GetString(StringId.productUserField), 3));
                            break;
                    }
                }
            } catch (Exception ex) {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return retVal;
        }

        /// <summary>
        /// Returns one value per selected field in header order. A product lacking a field still
        /// contributes its null or empty value, which keeps the cells aligned.
        /// </summary>
        private List<string> GetDynamicParameters(OrderedProduct orderedProduct, List<DynamicParametersEnum> dynamicParamtersToShow) {
            List<string> retVal = new List<string>();
            try {
                foreach (DynamicParametersEnum dynamicParametersEnum in dynamicParamtersToShow) {
                    switch (dynamicParametersEnum) {
                        case DynamicParametersEnum.EAN:
                            retVal.Add(orderedProduct.EAN);
                            break;
                        case DynamicParametersEnum.ProductNo:
                            retVal.Add(orderedProduct.ProductNo);
                            break;
                        case DynamicParametersEnum.UserField1:
                            retVal.Add(orderedProduct.UserField1);
                            break;
                        case DynamicParametersEnum.UserField2:
                            retVal.Add(orderedProduct.UserField2);
                            break;
                        case DynamicParametersEnum.UserField3:
                            retVal.Add(orderedProduct.UserField3);
                            break;
                    }
                }
            } catch (Exception ex) {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            return retVal;
        }

        private void wbOrderedProducts_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {

        }

        private void wbOrderedProducts_Navigating(object sender, WebBrowserNavigatingEventArgs e) {
            // The wait cursor is reset in finally, even if launching the external process throws.
            Cursor.Current = Cursors.WaitCursor;
            try {
                // Intercepts only navigations that happen outside ShowOrderedProducts. Any URL
                // containing "dosearch" is cancelled in the embedded browser; if it is also an
                // absolute http or https URL, it is handed to the shell to open externally.
                if (!ShowProducts) {
                    if (e.Url.AbsoluteUri.Contains(@"dosearch")) {
                        if (e.Url.IsAbsoluteUri && (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps)) {
                            System.Diagnostics.Process p = new Process();
                            p.StartInfo.FileName = e.Url.AbsoluteUri;
                            p.Start();
                        }
                        e.Cancel = true;
                    }
                }
            } finally {
                Cursor.Current = Cursors.Default;
            }
        }

        private void wbOrderedProducts_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Browser shortcuts are switched on only for the Ctrl+C key press, so copying works
            // while every other shortcut, such as refresh or navigation keys, stays disabled.
            if (e.Control && e.KeyCode == Keys.C) {
                wbOrderedProducts.WebBrowserShortcutsEnabled = true;
            } else {
                wbOrderedProducts.WebBrowserShortcutsEnabled = false;
            }
        }
    }
}
