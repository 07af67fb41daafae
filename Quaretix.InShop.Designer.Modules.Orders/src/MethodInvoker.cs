namespace Quaretix.InShop.Designer.Modules.Orders
{
    public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// Does nothing until the module's ModuleControl has been assigned to
        /// InstanceInfo.Instance.
        /// </summary>
        public void ChangeOrderStateBySpaceChanged()
        {
            if (InstanceInfo.Instance != null)
            {
                // Only ever sets the flag to true; nothing here clears it.
                InstanceInfo.Instance.OrdersCodebook.askOnChangeOrderStateBySpace = true;
            }
        }

        /// <summary>
        /// Znovu nacte seznam objednavek (volaji jej moduly, ktere objednavky zmenily, napr. po
        /// stazeni ze serveru); bez otevreneho modulu nedela nic.
        /// </summary>
        public void Refresh()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.OrdersCodebook.RefreshAllData();
        }
    }
}
