/*
 * Holds the fields of one stored row keyed by IDRow, linking a tag property to a profile and a
 * language and keeping the value as text.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
	 /// <summary>
	 /// Seznam atributù tøídy TagPropertyLangValue.
	 /// </summary>  
     public class TagPropertyLangValueAttributes: BaseAttributes
	 {

        public override int GetPrimaryKey()
        {
            return IDRow;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }
	 	 
     	 /// <summary>
     	 /// int.MinValue marks a key that is not set.
     	 /// </summary>
     	 public int IDRow =int.MinValue;
		 public int IDTagProperties =int.MinValue;
		 public int IDLanguage =int.MinValue;
		 public int IDProfile =int.MinValue;
		 public string Value =string.Empty;
	}
}
