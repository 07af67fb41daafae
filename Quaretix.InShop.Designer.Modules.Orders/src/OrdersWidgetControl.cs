/*
 * Shows dashboard figures for unsynced, today's and this month's orders. The constructor only
 * builds the layout, so every value label shows the designer's "0" until LoadData succeeds.
 * LoadData logs in to the dashboard service with the shop's exchange credentials and copies each
 * group's count, price and price with VAT into its label.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Orders.dashoboardservices;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    public partial class OrdersWidgetControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OrdersWidgetControl()
        {
            InitializeComponent();
        }

        public void LoadData()
        {
            // A new service client is created on every call.
            DashBoardServices client = new DashBoardServices();
            ResultResponse result = client.SimpleLogin(InstanceInfo.Infrastructure.ShopInfo.ExchangeUser, InstanceInfo.Infrastructure.ShopInfo.ExchangePassword, "SERVER");

            // If login fails, no label is touched and the earlier values stay visible.
            if (result.Result)
            {
                // The three groups share one shape with Count, Price and PriceWitVat, each written
                // through ToString.
                OrdersStateResponse state = client.GetOrderDashBoardState();
                lNewCount.Text = state.NewOrders.Count.ToString();
                lMonthCount.Text = state.MonthOrders.Count.ToString();
                lTodayCount.Text = state.ToDayOrders.Count.ToString();
                NewPrice.Text = state.NewOrders.Price.ToString();
                MonthPrice.Text = state.MonthOrders.Price.ToString();
                TodayPrice.Text = state.ToDayOrders.Price.ToString();
                NewPriceWithVat.Text = state.NewOrders.PriceWitVat.ToString();
                MonthPriceWithVat.Text = state.MonthOrders.PriceWitVat.ToString();
                TodayPriceWithVat.Text = state.ToDayOrders.PriceWitVat.ToString();

            }

        }
    }
}
