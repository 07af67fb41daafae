/*
 * Represents one logged request tied to an account: a short request type, the time it was logged,
 * a free-form parameter string and the account's ID, plus a private slot for the related Account.
 * Callers can read but not change the record's own ID and the account ID. The type, time and
 * parameters are settable.
 */
using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class LoggedRequest
    {
       
        #region Members

            private int _IDLoggedRequest;
            private short _RequestType;
            private DateTime _LoggedOn;
            /// <summary>
            /// Params is stored exactly as given; nothing here parses it, checks its length or
            /// rejects null.
            /// </summary>
            private string _Params;
            private int _IDAccount;

            private Account _related_Account;


        #endregion

        #region Properties

            public int IDLoggedRequest
            {
                get { return _IDLoggedRequest; }
            }
            public short RequestType
            {
                get { return _RequestType; }
                set { _RequestType = value; }
            }
            public DateTime LoggedOn
            {
                get { return _LoggedOn; }
                set { _LoggedOn = value; }
            }
            public string Params
            {
                get { return _Params; }
                set { _Params = value; }
            }
            public int IDAccount
            {
                get { return _IDAccount; }
            }
            /// <summary>
            /// This accessor is private, so callers have no way to reach the related Account.
            /// </summary>
            private Account related_Account
            {
                get { return _related_Account; }
                set { _related_Account = value; }
            }


        #endregion

        #region Constructors

        #endregion
    }



}
