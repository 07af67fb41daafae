/*
 * Acts as the entry point for the discussions module. Each Create method wraps a fresh object
 * around the stored BusinessCore, and each Get method loads one by id or key. The ballot-session
 * methods call stored procedures through a DBEngine built from the core's connection string.
 * Initialize must run before any other call, either through the one-argument constructor or
 * directly after the parameterless one, because every method reads myBusinessCore and the session
 * methods use myDBEngine.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	public class DiscussionCore 
	{
		BusinessCore myBusinessCore;
		DBEngine myDBEngine;

		public DiscussionCore()
		{}

		public DiscussionCore(BusinessCore newBusinessCore)
		{
			Initialize(newBusinessCore);
		}

		public void Initialize(BusinessCore newBusinessCore)
		{
			myBusinessCore = newBusinessCore;
			// The engine is created from the core's connection string and is used only by the
			// ballot-session methods.
			myDBEngine = new DBEngine(myBusinessCore.DBEngineMod.ConnectionString);
		}

#region Forum
		public Forum CreateForum()
		{
			return new Forum(myBusinessCore);
		}

		public Forum GetForum(int IDForum)
		{
			return new Forum(myBusinessCore, IDForum);
		}

		public Forum GetForum(String ForumTextID)
		{
			// Any exception while loading by text id is caught and turned into a null result, so
			// callers must check for null.
			try
			{
				return new Forum(myBusinessCore, ForumTextID, 1, true);
			}
			catch
			{
				return null;
			}
		}
#endregion

#region ForumInProfile
		public ForumInProfile CreateForumInProfile()
		{
			return new ForumInProfile(myBusinessCore);
		}

		public ForumInProfile GetForumInProfile(int IDForumInProfile)
		{
			return new ForumInProfile(myBusinessCore, IDForumInProfile);
		}
#endregion

#region Discussions

		public Discussions CreateDiscusions()
		{
			return new Discussions(myBusinessCore);
		}

		public Discussions GetDiscussions(int IDDiscItem)
		{
			// As with the text-id lookup, a failed load returns null instead of throwing.
			try
			{
				return new Discussions(myBusinessCore, IDDiscItem);
			}
			catch
			{
				return null;
			}
		}

		public DiscussionsCollection GetDiscCollection(ISObject ISObject, int Forum)
		{
			DiscussionsCollection DiscCollection = null;

			// Owned by an ISObject, the result is a plain DiscussionsCollection; passing
			// int.MinValue as Forum leaves it unfiltered by forum.
			DiscCollection = new DiscussionsCollection(myBusinessCore, "Disc", ISObject);
			DiscCollection.IDForum = Forum;
			
			return DiscCollection;
		}

		public DiscussionsCollection GetDiscCollection(Discussions DiscItem, int Forum)
		{
			DiscussionsCollection DiscCollection = null;

			// With a Discussions owner the collection is a ChildDiscussionsCollection, and the
			// forum filter is applied the same way.
			DiscCollection = new ChildDiscussionsCollection(myBusinessCore, "Disc", DiscItem);
			DiscCollection.IDForum = Forum;
			
			return DiscCollection;
		}

#endregion
#region Ballot

		public Ballot CreateBallot()
		{
			return new Ballot(myBusinessCore);
		}

		public Ballot GetBallot(int IDBallot)
		{
			return new Ballot(myBusinessCore, IDBallot);
		}

		public Ballot GetBallotByISObject(ISObject inISObject)
		{
			return new Ballot(myBusinessCore, inISObject);
		}
#endregion
#region BallotDef

		public BallotDef CreateBallotDef()
		{
			return new BallotDef(myBusinessCore);
		}

		public BallotDef GetBallotDef(int IDBallotDef)
		{
			return new BallotDef(myBusinessCore, IDBallotDef);
		}

		public BallotDef GetProductBallotDef()
		{
			// Returns the item at index 0 of a new collection named Ballots.
			return new BallotDefCollection(myBusinessCore, "Ballots")[0];
		}

#endregion

#region Ballot sessions

		public void CreateBallotSessions(int IDBallot, String IPAddress, String BrowserName, String BrowserVersion, String Platform, DateTime LastBallot)
		{
			try
			{
				// Exceptions from the stored procedure are caught and discarded, and the returned
				// DataSet is not read.
				DataSet ds = myDBEngine.ExecuteDataset("sp_create_BLT_Sessions",
					IDBallot, IPAddress, BrowserName, BrowserVersion, Platform, LastBallot);
			}
			catch (Exception ex) { }
		}

		public DateTime GetBallotSessions(int IDBallot, String IPAddress, String BrowserName, String BrowserVersion, String Platform)
		{
			DateTime LastBallot = DateTime.MinValue;
			try
			{
				DataSet ds = myDBEngine.ExecuteDataset("sp_read_BLT_SessionsByKeys",
					IDBallot, IPAddress, BrowserName, BrowserVersion, Platform);
				// Reads column 0 of the first row; with no matching row, or on any exception, the
				// caller receives DateTime.MinValue.
				if (ds.Tables[0].Rows.Count > 0)
					LastBallot = Convert.ToDateTime(ds.Tables[0].Rows[0][0]);
			}
			catch (Exception ex) { }
			finally
			{
				// The engine is disposed whether the call succeeds or fails.
				myDBEngine.Dispose();
			}
			return LastBallot;
		}

		public void UpdateBallotSessions(int IDBallot, String IPAddress, String BrowserName, String BrowserVersion, String Platform, DateTime LastBallot)
		{
			try
			{
				DataSet ds = myDBEngine.ExecuteDataset("sp_update_BLT_Sessions",
					IDBallot, IPAddress, BrowserName, BrowserVersion, Platform, LastBallot);
			}
			catch (Exception ex) { }
			finally
			{
				myDBEngine.Dispose();
			}
		}

#endregion
		#region Forum support

		/// <summary>
		/// Vraci vychozi forum diskuzi pro aktualni profil
		/// </summary>
		/// <returns>Forum diskuzi pro aktualni profil</returns>
        public Forum GetDefaultDiscussionForum()
        {
            // Loads the forums named Discussions for the active profile, then takes the first
            // whose UniqueID, uppercased, equals PRODUCTDISCUSSION, so productDiscussion also
            // matches; null is returned when none does.
            ForumCollectionForProfile frms = new ForumCollectionForProfile(myBusinessCore,"Discussions",myBusinessCore.ActiveProfile);
            Forum frm = null;
            if (frms.Count > 0)
            {
                for (int i = 0; i < frms.Count; i++)
                {
                    if (frms[i].UniqueID.ToUpper() == "PRODUCTDISCUSSION")
                    {
                        frm = frms[i];
                        break;
                    }
                }
            }
            return frm;
        }

        #endregion
	}
}
