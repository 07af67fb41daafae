/*
 * Pairs a list with an IsShopTag flag; the constructor stores both as given, and the properties
 * allow either to be replaced later without checks.
 */
using System.Collections;

namespace Quaretix.InShop.Modules
{
    public class RPNExpression
    {
        private ArrayList _List;
        private bool _IsShopTag;

        public ArrayList List
        {
            get { return _List; }
            set { _List = value; }
        }

        public bool IsShopTag
        {
            get { return _IsShopTag; }
            set { _IsShopTag = value; }
        }

        public RPNExpression(ArrayList list, bool isshoptag)
        {
            _List = list;
            _IsShopTag = isshoptag;
        }
    }
}
