/*
 * Writes URL reference rows and their language-dependent texts through stored procedures run by
 * _MicroCore.DBEngineMod. StoreURLReference is public and calls sp_create_URLReference directly.
 * The language part is reached only through the public AddLangAttrsToURLReferenceRequest, which
 * forwards to the private StoreURLReferenceLangAttrs. Both database methods map a normal return to
 * SUCCEEDED and an exception to FAILED, logging the exception to the MicroCore log rather than
 * letting it escape.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore.Catalogue
{
    /// <summary>
    /// Module with business functions targetted to local URL references.
    /// </summary>
    public class URLReferenceModule : BaseModule
    {

        /// <summary>
        /// Hands the MicroCoreModule to BaseModule; database and log access below go through the
        /// inherited _MicroCore.
        /// </summary>
        public URLReferenceModule( MicroCoreModule inMicroCoreModule ) : base( inMicroCoreModule ) { }

        /// <summary>
        /// Store basic URL reference data into the database.
        /// </summary>
        /// <param name="inpURLReference"></param>
        /// <param name="inpURLReferenceHolderID"></param>
        /// <param name="outURLReferenceID"></param>
        /// <returns></returns>
        public int StoreURLReference( URLReference inpURLReference, int inpURLReferenceHolderID, ref int outURLReferenceID )
        {
            // Starts as NETREADY and is replaced by SUCCEEDED or FAILED in the try/catch; no path
            // returns NETREADY.
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            SqlParameter[] _spaParameters = new SqlParameter[ 4 ];
            // Parameter building sits outside the try, so a null inpURLReference throws
            // NullReferenceException to the caller instead of being logged.
            _spaParameters[ 0 ] = new SqlParameter( "@icon", DbType.AnsiStringFixedLength );
            _spaParameters[ 0 ].Value = inpURLReference.Icon;
            _spaParameters[ 1 ] = new SqlParameter( "@reference_type", DbType.Int16 );
            _spaParameters[ 1 ].Value = inpURLReference.ReferenceType;
            _spaParameters[ 2 ] = new SqlParameter( "@display_text", DbType.Int16 );
            _spaParameters[ 2 ].Value = inpURLReference.DisplayText;
            _spaParameters[ 3 ] = new SqlParameter( "@ID_URL_reference_holder", DbType.Int32 );
            _spaParameters[ 3 ].Value = inpURLReference.IDURLReferenceHolder;

            try
            {
                // Nothing is read back from the procedure; SUCCEEDED means only that it ran
                // without an exception.
                _MicroCore.DBEngineMod.ExecuteNonQuery( "sp_create_URLReference", _spaParameters );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED;
            }
            catch ( Exception _Exception )
            {
                // The exception's Source and Message go to the MicroCore log at priority 1 as an
                // Error, and FAILED is returned.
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
        /// Store basic language-dependent data about url reference into the database.
        /// </summary>
        /// <param name="inpLanguageID"></param>
        /// <param name="inpURLReferenceID"></param>
        /// <param name="inpURLReferenceLangAttrs"></param>
        /// <param name="outURLReferenceLangAttrsID"></param>
        /// <returns></returns>
        private int StoreURLReferenceLangAttrs( int inpLanguageID, int inpURLReferenceID, URLReferenceLangAttrs inpURLReferenceLangAttrs, ref int outURLReferenceLangAttrsID )
        {
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            // Two parameters, for the description and URL address texts, both fixed-length ANSI
            // strings.
            SqlParameter[] _spaParameters = new SqlParameter[ 2 ];
            _spaParameters[ 0 ] = new SqlParameter( "@description", DbType.AnsiStringFixedLength );
            _spaParameters[ 0 ].Value = inpURLReferenceLangAttrs.Description;
            _spaParameters[ 1 ] = new SqlParameter( "@URL_address", DbType.AnsiStringFixedLength );
            _spaParameters[ 1 ].Value = inpURLReferenceLangAttrs.URLAddress;

            try
            {
                // Same success rule as StoreURLReference: the call returning is enough.
                _MicroCore.DBEngineMod.ExecuteNonQuery( "sp_create_URLReferenceLangAttrs", _spaParameters );
                _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_SUCCEEDED;
            }
            catch ( Exception _Exception )
            {
                // Logged the same way as in StoreURLReference.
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
        /// Add language-dependant attributes to url reference.
        /// </summary>
        /// <param name="inpLanguageID"></param>
        /// <param name="inpURLReferenceID"></param>
        /// <param name="inpURLReferenceLangAttrs"></param>
        /// <param name="outURLReferenceLangAttrsID"></param>
        /// <returns></returns>
        public int AddLangAttrsToURLReferenceRequest( int inpLanguageID, int inpURLReferenceID, URLReferenceLangAttrs inpURLReferenceLangAttrs, ref int outURLReferenceLangAttrsID )
        {
            // Forwards the code from StoreURLReferenceLangAttrs unchanged, so callers get
            // SUCCEEDED or FAILED; the NETREADY start value is always overwritten.
            int _outResult = ( int )AMBReturnCodes.AMB_RETURN_CODE_FUNCTION_NETREADY;
            _outResult = StoreURLReferenceLangAttrs( inpLanguageID, inpURLReferenceID, inpURLReferenceLangAttrs, ref outURLReferenceLangAttrsID );
            return _outResult;
        }
    }
}
