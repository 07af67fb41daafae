/*
 * Sorts HtmlMeta tags by Name, with null tags placed first; any exception raised while comparing
 * makes the pair count as equal.
 */
using System;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

namespace Quaretix.InShop.LayoutModule
{
	public class MetaNameComparer : IComparer<HtmlMeta>
	{
		int IComparer<HtmlMeta>.Compare(HtmlMeta meta1, HtmlMeta meta2) 
		{
			try
			{
				if(meta1 == null && meta2 == null)
					return 0;
				if(meta1 == null)
					return -1;
				if(meta2 == null)
					return 1;
				return (meta1.Name.CompareTo(meta2.Name));
			}
			catch(Exception)
			{
				return 0;
			}
		}

	}
}
