namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Položka ComboBoxu: zobrazený text (DisplayMember "Name") a hodnota, která se ukládá (ValueMember "Value").
    /// </summary>
    public class ComboItem
    {
        private string name;
        private object value;

        public ComboItem(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
        }

        public object Value
        {
            get { return value; }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
