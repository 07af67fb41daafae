/*
 * Holds one function-class record with its key, description, short name and three flags.
 * IDFunctionClass serves as the primary key through both mandatory overrides. Removable and
 * Interface start true, and DefaultRight starts false.
 */
using System;

namespace Quaretix.InShop.MicroCore.Users.Rights
{
    public class FunctionClassAttributtes: ISObjectBaseAttributes
    {
        public FunctionClassAttributtes()
        {
        }

//		Mandatory methods implementation.
		override public int GetPrimaryKey()
		{
			return IDFunctionClass;
		}
		
		override public void SetPrimaryKey(int Value)
		{
            IDFunctionClass = Value;
		}

        public int IDFunctionClass = Int32.MinValue;
        public string Description = String.Empty;
        public bool Removable = true;
        public bool Interface = true;
        public string ShortName = String.Empty;
        public bool DefaultRight = false;
    }
}
