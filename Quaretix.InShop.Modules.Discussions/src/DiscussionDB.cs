/*
 * Declares a discussion data class with a private connection string field and a method typed to
 * return discussions.
 */
using System.Data.SqlClient;

using Quaretix.InShop;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	public class DiscussionDB
	{
		private string	connectionString;

		public DiscussionDB()
		{
		}

		public Discussions[] GetAllDiscussions()
		{
			return null;
		}
	}
}
