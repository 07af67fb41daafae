/*
 * Carries one tag to process: its name, its parameter table and a separate expression kept as a
 * plain object. The constructor sets all three at once, and each property can be replaced later
 * without checks.
 */
namespace Quaretix.InShop.Modules
{
  public  class InShopPETProcessTagItem
    {
         private string tagName;
        private InShopModuleParametersTable parameters;
        private object nonShopExpression;

        public string TagName
        {
            get { return tagName; }
            set { tagName = value; }
        }
        public InShopModuleParametersTable Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
        public object NonShopExpression
        {
            get { return nonShopExpression; }
            set { nonShopExpression = value; }
        }

        /// <summary>
        /// Arguments are stored as given, including null.
        /// </summary>
        public InShopPETProcessTagItem(string tgName, 
                                       InShopModuleParametersTable paramTab,
                                       object NSExpr)
        {
            tagName = tgName;
            parameters = paramTab;
            nonShopExpression = NSExpr;
        }

    }

}
