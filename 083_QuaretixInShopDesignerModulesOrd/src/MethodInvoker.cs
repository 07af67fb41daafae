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

    }
}
