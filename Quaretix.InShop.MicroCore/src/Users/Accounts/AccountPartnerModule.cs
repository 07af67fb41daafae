/*
 * Handles account partner records for an account: reading the partner ID, creating a partner row
 * and attaching an accounting period to a partner. Adding a period is the gated path.
 * AddAccountingPeriodToPartnerReq asks for a function class ID and right type, then checks rights
 * for the session through RightsChecking. Only on a check result of 1 does it read the account's
 * partner ID and store the period with sp_create_AccountingPeriod. Whether or not the check
 * passed, a LoggedRequest is built and handed to _MicroCore.LoggedRequest for storage. Database
 * calls follow one pattern: exceptions are logged to the MicroCore log and reported as FAILED, and
 * success is reported as SUCCEEDED.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore.Users.Accounts
{
    /// <summary>
    /// Modul with business functions targetted to administration of account partners.
    /// </summary>
    public class AccountPartnerModule : BaseModule
    {

        /// <summary>
        /// Hands the MicroCoreModule to BaseModule, whose _MicroCore serves all database, rights
        /// and log access here.
        /// </summary>
        public AccountPartnerModule( MicroCoreModule inMicroCoreModule ) : base( inMicroCoreModule ) { }

        /// <summary>
        /// Reads account partner id for given account id.
        /// </summary>
        /// <param name="inpAccountID"></param>
        /// <param name="outAccountPartnerID"></param>
        /// <returns></returns>
        public int ReadAccountAccountPartnerID( int inpAccountID, ref int outAccountPartnerID )
        {
            // The return code of GetAccountAccountPartnerID is passed on.
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;

            _outResult = GetAccountAccountPartnerID( inpAccountID, ref outAccountPartnerID );

            return _outResult;
        }

        /// <summary>
        /// Runs sp_read_AccountPartner and reports whether the call went through.
        /// </summary>
        private int GetAccountAccountPartnerID( int inpAccountID, ref int outAccountPartnerID ) 
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            SqlParameter[] _spaParameters = new SqlParameter[ 0 ];
            SqlDataReader _sdrResultSet;

            // Any exception from ExecuteReader or Close is logged and turned into FAILED.
            try
	        {
                _sdrResultSet = _MicroCore.DBEngineMod.ExecuteReader( "sp_read_AccountPartner", _spaParameters );
                _sdrResultSet.Close();
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED;
	        }
	        catch (Exception _Exception)
	        {
                // Logged with the exception's Source and Message at priority 1 in the MicroCore
                // file as an Error.
                MessageLogRequest _LogRequest = new MessageLogRequest();
                _LogRequest.Description = _Exception.Source;
                _LogRequest.Message = _Exception.Message;
                _LogRequest.Priority = 1;
                _LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                _LogRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage( _LogRequest ); 
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_FAILED;
	        }
            return _outResult;
        }
        
        /// <summary>
        /// Stores account partner data.
        /// </summary>
        /// <param name="inpAccountID"></param>
        /// <param name="inpAccountPartnerData"></param>
        /// <param name="outAccountPartnerID"></param>
        /// <returns></returns>
        public int StoreAccountPartnerData( int inpAccountID, AccountPartnerData inpAccountPartnerData, ref int outAccountPartnerID )
        {
            AccountPartner _apBasicAccountPartner = default( AccountPartner );
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;

            // The result of SplitAccountPartnerData is discarded; the code returned is
            // StoreAccountPartner's.
            SplitAccountPartnerData( inpAccountPartnerData, ref _apBasicAccountPartner );

            _outResult = StoreAccountPartner( inpAccountID, _apBasicAccountPartner, ref outAccountPartnerID );

            return _outResult;
        }

        /// <summary>
        /// Writes one account partner row via sp_create_AccountPartner.
        /// </summary>
        private int StoreAccountPartner( int inpAccountID, AccountPartner inpAccountPartner, ref int outAccountPartnerID )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            // Nine parameters: margin and discount values as Double, the following-margin expiry
            // as DateTime, period settings as Int16 and Int32, and the partner and account IDs as
            // Int32.
            SqlParameter[] _spaParameters = new SqlParameter[ 9 ];
            _spaParameters[ 0 ] = new SqlParameter( "@margin", DbType.Double );
            _spaParameters[ 0 ].Value = inpAccountPartner.Margin;
            _spaParameters[ 1 ] = new SqlParameter( "@following_margin", DbType.Double );
            _spaParameters[ 1 ].Value = inpAccountPartner.FollowingMargin;
            _spaParameters[ 2 ] = new SqlParameter( "@following_margin_expiry", DbType.DateTime );
            _spaParameters[ 2 ].Value = inpAccountPartner.FollowingMarginExpiry;
            _spaParameters[ 3 ] = new SqlParameter( "@accounting_period_type", DbType.Int16 );
            _spaParameters[ 3 ].Value = inpAccountPartner.AccountingPeriodType;
            _spaParameters[ 4 ] = new SqlParameter( "@accounting_month_starting_day", DbType.Int16 );
            _spaParameters[ 4 ].Value = inpAccountPartner.AccountingMonthStartingDay;
            _spaParameters[ 5 ] = new SqlParameter( "@accounting_month_number_of_days", DbType.Int32 );
            _spaParameters[ 5 ].Value = inpAccountPartner.AccountingMonthNumberOfDays;
            _spaParameters[ 6 ] = new SqlParameter( "@customer_discount", DbType.Double );
            _spaParameters[ 6 ].Value = inpAccountPartner.CustomerDiscount;
            _spaParameters[ 7 ] = new SqlParameter( "@partner_ID", DbType.Int32 );
            _spaParameters[ 7 ].Value = inpAccountPartner.PartnerID;
            _spaParameters[ 8 ] = new SqlParameter( "@ID_account", DbType.Int32 );
            _spaParameters[ 8 ].Value = inpAccountPartner.IDAccount;
            
            try
	        {
                // SUCCEEDED means only that sp_create_AccountPartner ran without an exception.
                _MicroCore.DBEngineMod.ExecuteNonQuery( "sp_create_AccountPartner", _spaParameters );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED; 
	        }
	        catch (Exception _Exception)
	        {
                // Same logging as in GetAccountAccountPartnerID.
                MessageLogRequest _LogRequest = new MessageLogRequest();
                _LogRequest.Description = _Exception.Source;
                _LogRequest.Message = _Exception.Message;
                _LogRequest.Priority = 1;
                _LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                _LogRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage( _LogRequest ); 
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_FAILED;
	        }
            return _outResult;
        }

        /// <summary>
        /// Adds accounting period to partner.
        /// </summary>
        /// <param name="inpAccountID"></param>
        /// <param name="inpAccountingPeriod"></param>
        /// <param name="inpSessionID"></param>
        /// <param name="outAcceptInfo"></param>
        /// <param name="outAccountingPeriodID"></param>
        /// <param name="outRefusalReason"></param>
        /// <returns></returns>
        private int AddAccountingPeriodToPartnerReq( int inpAccountID, AccountingPeriod inpAccountingPeriod, int inpSessionID, ref String outAcceptInfo, ref int outAccountingPeriodID, ref String outRefusalReason ) 
        {
            // Holds the rights check outcome written by CheckRights; it starts at 0, so if
            // CheckRights writes nothing the request is refused.
            short _srtCheckResult = 0;
            LoggedRequest _lrLoggedRequest = default( LoggedRequest );
            int _iFunctionClassID = 0;
            short _srtRightType = 0;
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            int _iAccountID = 0;
            AccountData _adData = new AccountData();

            // The function class ID and right type are filled by ref before the check because
            // CheckRights takes them as inputs; their return codes are not used.
            AddAccntingPeriodToPartnerSupplyFCID( ref _iFunctionClassID );
            AddAccntingPeriodToPartnerSupplyRT( ref _srtRightType );
            // CheckRights writes the refusal text straight into the caller's outRefusalReason and
            // the verdict into _srtCheckResult.
            _MicroCore.Users.Rights.RightsChecking.CheckRights( _iFunctionClassID, _iAccountID, _srtRightType, inpSessionID, ref outRefusalReason, ref _srtCheckResult );
            // Only 1 lets the request through; for example, a result of 0 or 2 skips storing and
            // yields FAILED.
            if ( _srtCheckResult == 1 )
            {
                // The result here is whatever AddAccountingPeriodToPartner returns, including the
                // code of a failed partner-ID read.
                _outResult = AddAccountingPeriodToPartner( inpAccountID, inpAccountingPeriod, ref outAccountingPeriodID );
            }
            else
            {
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_FAILED;
            }
            // Runs after both branches, so refused requests are logged as well as accepted ones,
            // with the refusal reason CheckRights supplied.
            AddAccntingPeriodToPartnerLogEntry( outAcceptInfo, inpAccountID, outRefusalReason, ref _lrLoggedRequest );
            // Storing the LoggedRequest comes last, and its result does not change _outResult.
            _MicroCore.LoggedRequest.StoreLoggedRequestData( _lrLoggedRequest );
            return _outResult;
        }

        private int AddAccntingPeriodToPartnerSupplyFCID( ref int outFunctionClassID )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            return _outResult;
        }

        private int AddAccntingPeriodToPartnerSupplyRT( ref short outRightType )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            return _outResult;
        }

        /// <summary>
        /// Two steps: find the partner belonging to the account, then store the period under it.
        /// </summary>
        private int AddAccountingPeriodToPartner( int inpAccountID, AccountingPeriod inpAccountingPeriod, ref int outAccountingPeriodID )
        {
            AccountPartnerData _apdData = default( AccountPartnerData );
            int _iAccountPartnerID = 0;
            int _iResult = 0;

            // Goes through the public ReadAccountAccountPartnerID, which passes on the code from
            // GetAccountAccountPartnerID.
            _iResult = ReadAccountAccountPartnerID( inpAccountID, ref _iAccountPartnerID );
            // The period is stored only if the read succeeded; otherwise the read's code, e.g.
            // FAILED, is returned unchanged.
            if ( _iResult == ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED )
            {
                _iResult = StoreAccountingPeriod( _iAccountPartnerID, inpAccountingPeriod, ref outAccountingPeriodID );
            }
            return _iResult;
        }
        
        /// <summary>
        /// Creates one accounting period row with sp_create_AccountingPeriod and maps the outcome
        /// to SUCCEEDED or FAILED.
        /// </summary>
        private int StoreAccountingPeriod( int inpAccountPartnerID, AccountingPeriod inpAccountingPeriod, ref int outAccountingPeriodID )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            SqlParameter[] _spaParameters = new SqlParameter[ 4 ];
            // Start and end are passed as DateTime, the commission as Double.
            _spaParameters[ 0 ] = new SqlParameter( "@start", DbType.DateTime );
            _spaParameters[ 0 ].Value = inpAccountingPeriod.Start;
            _spaParameters[ 1 ] = new SqlParameter( "@end", DbType.DateTime );
            _spaParameters[ 1 ].Value = inpAccountingPeriod.End;
            _spaParameters[ 2 ] = new SqlParameter( "@commission", DbType.Double );
            _spaParameters[ 2 ].Value = inpAccountingPeriod.Commission;
            // The currency code goes as a fixed-length ANSI string.
            _spaParameters[ 3 ] = new SqlParameter( "@currency_code", DbType.AnsiStringFixedLength );
            _spaParameters[ 3 ].Value = inpAccountingPeriod.CurrencyCode;
            
            try
	        {
                // As elsewhere, an exception is logged and becomes FAILED instead of propagating.
                _MicroCore.DBEngineMod.ExecuteNonQuery( "sp_create_AccountingPeriod", _spaParameters );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED; 
	        }
	        catch (Exception _Exception)
	        {
                MessageLogRequest _LogRequest = new MessageLogRequest();
                _LogRequest.Description = _Exception.Source;
                _LogRequest.Message = _Exception.Message;
                _LogRequest.Priority = 1;
                _LogRequest.LogFileID = LogFileIdentifier.MicroCore;
                _LogRequest.RequestType = LogRequestType.Error;

                _MicroCore.LogObjectMod.WriteMessage( _LogRequest ); 
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_FAILED;
	        }
            return _outResult;
        }

        private int AddAccntingPeriodToPartnerLogEntry( String inpAcceptInfo, int inpAccountID, String inpRefusalReason, ref LoggedRequest outLoggedRequest )
        {
            int _iResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            return _iResult;
        }
        
        private int SplitAccountPartnerData( AccountPartnerData inpAccountPartnerData, ref AccountPartner outAccountPartner )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            return _outResult;
        }
    }
}
