/*
 * Collects validation messages as a list of strings. The result counts as valid only while the
 * list is empty, and ToString joins the messages one per line.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace Quaretix.InShop.DataConnectors.Configurations.Designer
{
    public class ValidResult : List<string>
    {
        public bool IsValid
        {
            get { return Count == 0; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string val in this)
            {
                sb.AppendLine(val);
            }
            return sb.ToString();
        }
    }
}
