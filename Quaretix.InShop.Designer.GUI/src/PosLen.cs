/*
 * Holds a position and a length as two public integers.
 */
namespace Quaretix.InShop.Designer.GUI
{
	internal class PosLen
	{
		public int pos;
		public int len;
		public PosLen(int pos, int len)
		{
			this.pos = pos;
			this.len = len;
		}
	}
}
