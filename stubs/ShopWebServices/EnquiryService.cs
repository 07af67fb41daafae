// Stand-in for the shop's poll web service (inshop/webservices/enquiryservice.asmx), the server side of the Designer's
// client EnquiryService (Quaretix.InShop.Designer.Modules.EnquiryModule, the results of its polls):
//   GetEnquiryResult(UserName, Password, EnquiryUniqueID) -> EnquiryResult { Result, Error, Count1 .. Count10 }: the
//        votes the shop counted for its poll of that unique ID
//   ResetCount(UserName, Password, EnquiryUniqueID) -> EnquirySimpleResult { Result, Error }: empties them
// It works on the shop's own poll data, in the shop database that the web shop's settings name (settings.json
// ShopConfig: the web shop's config.xml, Shop.DatabaseLayer SqlConnectionString), with the shop's procedures as its
// polls module (Enquiry) runs them: the poll of the unique ID (its external ID) in the shop's nest 1, not deleted
// (sp_read_ENQ_Enquiry_ByExternalID), its reset by its ID (sp_update_ENQ_ResetCount). The login is checked against the
// accounts of settings.json, as the exchange's; a wrong one is answered Error LOGINFAILED, a poll the shop does not
// have ITEMNOTEXISTS, as the Designer reads them.
using System;
using System.Data;
using System.Xml;
using Microsoft.Data.SqlClient;

namespace ShopWebServices
{
	sealed class EnquiryService : IService
	{
		/// <summary>The shop's nest, in which its polls module looks a poll up by its external ID.</summary>
		const int ShopNest = 1;

		readonly Settings settings;

		public EnquiryService(Settings settings)
		{
			this.settings = settings;
		}

		public Action<XmlWriter> Invoke(SoapCall call)
		{
			if (call.Operation != "GetEnquiryResult" && call.Operation != "ResetCount")
				throw new SoapFault("Unknown operation " + call.Operation);
			// a refused call's answer: an EnquiryResult carries zero counts, an EnquirySimpleResult nothing more
			Action<XmlWriter> noCounts = call.Operation == "GetEnquiryResult" ? Counts(null) : null;
			if (!Settings.Check(settings.Users, call.Text("UserName"), call.Text("Password")))
				return SoapServer.RequestResult(false, "LOGINFAILED", noCounts);

			using (SqlConnection connection = ShopDatabase())
			{
				connection.Open();
				DataRow poll = Poll(connection, call.Text("EnquiryUniqueID"));
				if (poll == null)
					return SoapServer.RequestResult(false, "ITEMNOTEXISTS", noCounts);
				if (call.Operation == "GetEnquiryResult")
					return SoapServer.RequestResult(true, null, Counts(poll));

				using (SqlCommand reset = new SqlCommand("sp_update_ENQ_ResetCount", connection))
				{
					reset.CommandType = CommandType.StoredProcedure;
					reset.Parameters.AddWithValue("@intIDEnquiry", poll["intIDEnquiry"]);
					reset.ExecuteNonQuery();
				}
				Console.WriteLine("ResetCount of poll " + poll["intIDEnquiry"] + " by " + call.Text("UserName"));
				return SoapServer.RequestResult(true, null);
			}
		}

		/// <summary>The shop database of the web shop's settings.</summary>
		SqlConnection ShopDatabase()
		{
			XmlDocument config = new XmlDocument();
			config.Load(settings.ShopConfig);
			XmlElement key = (XmlElement)config.SelectSingleNode("/configuration/section[@name='Shop.DatabaseLayer']/key[@name='SqlConnectionString']");
			if (key == null)
				throw new InvalidOperationException(settings.ShopConfig + " names no shop database (Shop.DatabaseLayer, SqlConnectionString).");
			// the shop's connection asks for no encryption (its client's default), which this client asks for unless told
			SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(key.GetAttribute("value"));
			connection.Encrypt = SqlConnectionEncryptOption.Optional;
			return new SqlConnection(connection.ConnectionString);
		}

		/// <summary>The shop's poll of the unique ID, or null.</summary>
		static DataRow Poll(SqlConnection connection, string uniqueID)
		{
			using (SqlCommand command = new SqlCommand("sp_read_ENQ_Enquiry_ByExternalID", connection))
			{
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.AddWithValue("@ExternalID", (object)uniqueID ?? DBNull.Value);
				command.Parameters.AddWithValue("@NestID", ShopNest);
				DataTable polls = new DataTable();
				using (SqlDataReader reader = command.ExecuteReader())
					polls.Load(reader);
				return polls.Rows.Count > 0 ? polls.Rows[0] : null;
			}
		}

		/// <summary>Count1 .. Count10 of an EnquiryResult: the poll's votes (a count the shop has none of, or no poll: 0).</summary>
		static Action<XmlWriter> Counts(DataRow poll)
		{
			return w =>
			{
				for (int i = 1; i <= 10; i++)
					w.WriteElementString("Count" + i, SoapServer.Namespace,
						poll == null || poll["intCount" + i] == DBNull.Value ? "0" : XmlConvert.ToString(Convert.ToInt32(poll["intCount" + i])));
			};
		}
	}
}
