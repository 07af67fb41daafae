/*
 * Defines the action codes the statistics logger stores and the per-request record it fills from a
 * generic action before writing to the database.
 */
using System.Data.SqlClient;

namespace Quaretix.InShop.Modules.StatLog
{
    internal enum LogActionEnum
    {
        /// <summary>
        /// Members count up from 0, and their integer value is what gets stored, so inserting or
        /// reordering members changes the meaning of existing rows.
        /// </summary>
        home = 0,
        category,
        product,
        simplesearch,
        detailsearch,
        additemtocart,
        visitpage,
        entershoppingcart,
        newcustomerregistration,
        customerlogin,
        entercheckout,
        submitcheckout,
        unknown,
        blockedaccount,
        passwordchange,
        passwordresetrequest,
        passwordreset
    }

    internal class InternalActionInfo:LogActionInfo
    {
        public int IDAccount;
        public int IDAccountPartner;
        public int IDVisit;
        public LogActionEnum IDAction;
        public string IPAddress;
        public bool isRegistered;
        public string Referer;
        public int IDProfile;
        public string Campaign;
        public bool isOldVisitor;
        /// <summary>
        /// Holds 0 when the user agent matched no robot pattern, otherwise the 1-based position of
        /// the first matching pattern.
        /// </summary>
        public int Robot = 0;
        public bool isNoLog = false;
    }
}
