/*
 * Declares StoreroomModule, a catalogue module derived from BaseModule. It is built with the
 * MicroCoreModule it passes to the base constructor. Its private helpers report an int state, with
 * 0 on every path.
 */
using System.Data.SqlClient;	// For parameter patterns...

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Bases;


namespace Quaretix.InShop.MicroCore.Catalogue
{
	/// <summary>
	/// Underlines a StoreroomModule object.
	/// </summary>
	public	class StoreroomModule : BaseModule
	{
		
		public StoreroomModule(MicroCoreModule inMicroCoreModule)
			:	base(inMicroCoreModule)
		{}
		 	
		private int CreateStoreroom ()
		{
			int	errState	= 0;
			return errState;            
		            
			
		}

		private int StoreStoreroom()
		{
			int	errState	= 0;
			return errState;     
	
			    	                                        		
		}

		private int SplitStoreroomData()
		{
			int	errState	= 0;
			return errState;     
		}

	}

}
