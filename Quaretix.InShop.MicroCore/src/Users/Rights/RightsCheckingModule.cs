/*
 * Decides whether an account may run a function or act on an object, reading answers from the
 * shared cache first and asking stored procedures on a miss. The Boolean checks,
 * CheckRightsFunctionExecute and CheckRightsFunctionExecuteToISObject, run spCheckRightsToFunction
 * or spCheckRightsToISObject and cache Boolean answers. The Int16 checks, the CheckRights
 * overloads and CheckRightsToISObject, go through ExecCheckRights and ExecRights to
 * sp_Check_Rights, while CheckRightsToFunctionClass runs sp_Check_Rights_To_Execute_Function
 * directly. Cached answers expire after 30 minutes and belong to a dependency group, and a NULL
 * answer from the Boolean procedures falls back to GetDefaultFunctionRight, which denies. Database
 * exceptions are written through WriteError and reported as SQL_QUERY_ERROR.
 */
using System;
using System.Linq;
using System.Collections;
using Quaretix.InShop.Misc;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.MicroCore.Users.Rights
{
	public class RightsCheckingModule : BaseModule
	{
        public RightsCheckingModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        {
        }

        //The same method as CheckRights but function right is cached and right to function
        //reset to default from RightsToFunction table if its set to null
        public RESULT_STATE CheckRightsFunctionExecute(Int32 inpAccountID, Int32 inpFunctionClassID, ref Boolean outResult)
        {
            RESULT_STATE enumResultState = RESULT_STATE.INITIALIZED;

            // Cache
            object varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionClassID.ToString(), inpAccountID, 0, 0, 0, 0);
            // Only a cached Boolean counts as a hit. Int16 and Int32 values that other methods
            // cache under the same MicroCoreFunctionRight type, function ID and account are
            // treated as misses and lead to a spCheckRightsToFunction call.
            if ((varValue != null) && (varValue is Boolean))
            {
                outResult = Convert.ToBoolean(varValue);
                enumResultState = RESULT_STATE.FINISHED;
            }
            else
                enumResultState = ExecRightsToFunctionExecute(inpAccountID, inpFunctionClassID, ref outResult);
            return enumResultState;
        }


        /// <summary>
        /// The object right is looked up under a type name made of MicroCoreISObjectRight, an
        /// underscore and the function class ID, with the object ID as key; for example function 7
        /// and object 42 use the suffix "_7" and key "42". On a miss, the database is queried
        /// whether or not a Boolean function right was cached.
        /// </summary>
        public RESULT_STATE CheckRightsFunctionExecuteToISObject(Int32 inpAccountID, Int32 inpFunctionClassID, Int32 inpIDISObject, ref Boolean outResult)
        {
            Boolean locFunctionRight = false;
            Boolean locCacheFunctionRight = false;
            RESULT_STATE enumResultState = RESULT_STATE.INITIALIZED;

            //Kontrola existence prava k objektu
            object varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreISObjectRight + "_" + inpFunctionClassID.ToString(), inpIDISObject.ToString(), inpAccountID, 0, 0, 0, 0);
            if ((varValue != null) && (varValue is Boolean))
            {
                // A cached object right is returned as it was cached.
                outResult = Convert.ToBoolean(varValue);
                enumResultState = RESULT_STATE.FINISHED;
            }
            else
            {
                //Kontrola existence funkcniho prava
                varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionClassID.ToString(), inpAccountID, 0, 0, 0, 0);
                if ((varValue != null) && (varValue is Boolean))
                {
                    // The cached function right is passed on together with the fact that it was
                    // cached.
                    locFunctionRight = Convert.ToBoolean(varValue);
                    //Uschovat informaci, ze funkcni pravo existuje
                    locCacheFunctionRight = true;
                }
                //Volat metodu ExecRightsFunctionExecuteToISObject
                enumResultState = ExecRightsFunctionExecuteToISObject(inpAccountID, inpFunctionClassID, inpIDISObject, ref outResult, locCacheFunctionRight, locFunctionRight);
            }
            return enumResultState;
        }



        private RESULT_STATE ExecRightsFunctionExecuteToISObject(Int32 inpAccountID, Int32 inpFunctionID, Int32 inpIDISObject, ref Boolean outResult, Boolean isFunctionCached, Boolean CacheFunctionValue)
        {
            RESULT_STATE enumResultState = RESULT_STATE.INITIALIZED;
            try
            {
                SqlParameter[] logParams = new SqlParameter[5];

                logParams[0] = new SqlParameter("@IDAccount", SqlDbType.Int);
                logParams[0].Value = inpAccountID;
                logParams[1] = new SqlParameter("@IDFunction", SqlDbType.Int);
                logParams[1].Value = inpFunctionID;
                logParams[2] = new SqlParameter("@IDISObject", SqlDbType.Int);
                logParams[2].Value = inpIDISObject;

                // This bit parameter carries three states: true or false when a function right was
                // cached, and NULL when it was not.
                logParams[3] = new SqlParameter("@CacheFunctionRight", SqlDbType.Bit);
                if (isFunctionCached == true)
                    logParams[3].Value = CacheFunctionValue;
                else
                    logParams[3].Value = DBNull.Value;

                logParams[4] = new SqlParameter("@isExecute", SqlDbType.Int);
                logParams[4].Direction = ParameterDirection.Output;
                logParams[4].Value = outResult;

               

                // The call passes CommandType.StoredProcedure explicitly and returns no rows; the
                // answer arrives only through the output parameter.
                _MicroCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "spCheckRightsToISObject", logParams);                
                
                // A NULL output means the procedure gave no answer, so the default from
                // GetDefaultFunctionRight, false, is used; it still counts as FINISHED and is
                // cached.
                if (logParams[4].Value == DBNull.Value)
                {
                    enumResultState = GetDefaultFunctionRight(inpFunctionID, ref outResult);
                }
                else
                {
                    // Convert.ToBoolean maps 0 to false and any other integer to true, so an
                    // output of 2 grants access.
                    outResult = Convert.ToBoolean(logParams[4].Value);
                    enumResultState = RESULT_STATE.FINISHED;
                }

                //If ECRS_Finish then save result to Cache 
                if (enumResultState == RESULT_STATE.FINISHED)
                    _MicroCore.CacheMod.Add(CacheObjectTypes.MicroCoreISObjectRight + "_" + inpFunctionID.ToString(), inpIDISObject.ToString(), outResult, inpAccountID, 0, 0, 0, 0, (int)MicroCoreCacheDependencyGroups.AccountFunctionRight, DateTime.Now.AddMinutes(30));



            }
            catch (Exception CommonException)
            {
                // Any exception, including a failed conversion of the output value, is logged at
                // level 1 and turned into SQL_QUERY_ERROR; outResult is not reset.
                _MicroCore.WriteError(CommonException, 1);
                enumResultState = RESULT_STATE.SQL_QUERY_ERROR;
            }

            return enumResultState;
        }

        private RESULT_STATE ExecRightsToFunctionExecute(Int32 inpAccountID, Int32 inpFunctionID, ref Boolean outResult)
        {
            RESULT_STATE enumResultState = RESULT_STATE.INITIALIZED;
            try
            {
                SqlParameter[] logParams = new SqlParameter[3];

                logParams[0] = new SqlParameter("@IDAccount", SqlDbType.Int);
                logParams[0].Value = inpAccountID;
                logParams[1] = new SqlParameter("@IDFunction", SqlDbType.Int);
                logParams[1].Value = inpFunctionID;
                logParams[2] = new SqlParameter("@isExecute", SqlDbType.Int);
                logParams[2].Direction = ParameterDirection.Output;
                logParams[2].Value = outResult;

                _MicroCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "spCheckRightsToFunction", logParams);


                if (logParams[2].Value == DBNull.Value)
                {
                    enumResultState = GetDefaultFunctionRight(inpFunctionID, ref outResult);
                }
                else
                {

                    outResult = Convert.ToBoolean(logParams[2].Value);
                    enumResultState = RESULT_STATE.FINISHED;
                }

                //If ECRS_Finish then save result to Cache 
                if (enumResultState == RESULT_STATE.FINISHED)
                    _MicroCore.CacheMod.Add(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionID.ToString(), outResult, inpAccountID, 0, 0, 0, 0, (int)MicroCoreCacheDependencyGroups.AccountFunctionRight, DateTime.Now.AddMinutes(30));


            }
            catch (Exception CommonException)
            {
                _MicroCore.WriteError(CommonException, 1);
                enumResultState = RESULT_STATE.SQL_QUERY_ERROR;
            }

            return enumResultState;
        }

        /// <summary>
        /// Ignores the function class ID and always answers false with FINISHED, so every NULL
        /// answer from the Boolean procedures becomes a denial.
        /// </summary>
        private RESULT_STATE GetDefaultFunctionRight(Int32 inpFunctionClassID, ref Boolean outDefaultRight)
        {
            outDefaultRight = false;
            return RESULT_STATE.FINISHED;
        }

        /// <summary>
        /// Provede overeni prav danych surrogatem Session
        /// </summary>
        /// <param name="inpFunctionClassID">Identifikator tridy funkce</param>
        /// <param name="inpISObjectID">Identifikator jine tridy nez ISObject nez je zadana funkce</param>
        /// <param name="inpRightType">Jaky typ prava se bude kontrolovat (moznosti viz RightsToFunction a RightsToISObject</param>
        /// <param name="inpSessionID">Identifikator sezeni se ktabilkou temporaryDataTransport</param>
        /// <param name="outRefusalReason">Reason of refusal</param>
        /// <param name="outResult">1 - access is allowed, 0 - denied.</param>
        /// <returns></returns>
        public RESULT_STATE CheckRights(Int32 inpFunctionClassID, Int32 inpISObjectID, Int16 inpRightType, Int32 inpSessionID, ref String outRefusalReason, ref Int16 outResult)
        {
            String strRefusalReasonForFunctionClass = String.Empty;
            Int32 intAccountID = 0;
            String strRefusalReasonForISObject = String.Empty;
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;

            // The session is first resolved to its owner account through the session module; if
            // that read does not finish, its state is returned and no rights check runs.
            if ((intRESULT_STATE = _MicroCore.Users.Logging.Session.ReadSessionOwnerAccountID(inpSessionID, ref intAccountID)) == RESULT_STATE.FINISHED)
            {
                Int32 intISObjectRightType = 0;
                // This call binds to the ExecCheckRights overload whose ref argument comes last,
                // passing the right type and then the function class, with 0 as the default
                // function value. outRefusalReason is never written.
                intRESULT_STATE = this.ExecCheckRights(intAccountID, inpISObjectID, inpRightType, inpFunctionClassID, intISObjectRightType, ref outResult);
            }
            return intRESULT_STATE;
        }
        


        /// <summary>
        /// Forwards to the same ExecCheckRights overload as the session version, with the account
        /// given directly and a default function value of 0.
        /// </summary>
        public RESULT_STATE CheckRights(Int32 inpAccountID, Int32 inpFunctionClassID, Int32 inpISObjectID , Int32 inpRightType, ref Int16 outResult)
        {
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;
            Int32 locIntFDefault = 0;
            intRESULT_STATE = this.ExecCheckRights(inpAccountID, inpISObjectID, inpRightType, inpFunctionClassID, locIntFDefault, ref outResult);

            return intRESULT_STATE;
        }

        /// <summary>
        /// Exec sp_Check_Rights
        /// </summary>
        /// <param name="inpAccountID">Acount ID</param>
        /// <param name="inpIDISObject">ISObject ID</param>
        /// <param name="inpFunctionID">Function ID</param>
        /// <param name="inpRightType">Right</param>
        /// <param name="outResult">Right result</param>
        /// <param name="inpDefFuncValue">Defautl function right value</param>
        /// <returns>Method status</returns>
        private RESULT_STATE ExecCheckRights(Int32 inpAccountID, Int32 inpIDISObject, Int32 inpFunctionID, Int32 inpRightType, ref Int16 outResult, Int32 inpDefFuncValue)
        {
            
            // This overload is called by CheckRightsToISObject with function ID 0. It takes the
            // function ID before the right type, the reverse of the other overload, and passes the
            // two to ExecRights in ExecRights' own order.
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;
            //Get cached value
            Int32 locIntFunctionRight = 0;
            Boolean locBolCacheFunctionRight = false;
            // localReader is handed to ExecRights by reference and closed there.
            SqlDataReader localReader = null;



            //Nejdrive se zkusi precist z cache pravo k objektu..
            object varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreISObjectRight + "_" + locIntFunctionRight.ToString(), inpIDISObject.ToString(), inpAccountID, 0, 0, 0, 0);
            // Only an Int16 counts as a hit, and a hit yields the cached value.
            if ((varValue != null) && (varValue is Int16))
                outResult = Convert.ToInt16(varValue);
            else
            {
                //Nepovedlo se nacist, kontroluje se pravo k funkci, pokud pravo existuje pak se nastavi promenou rezim k optimalizaci
                varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionID.ToString(), inpAccountID, 0, 0, 0, 0);
                if ((varValue != null) && (varValue is Int16))
                {
                    locIntFunctionRight = Convert.ToInt16(varValue);
                    // Compares the cached function right against CHECK_DEF_FOR_INH.
                    if (locIntFunctionRight == (Int16)Settings.RIGHTS_SETTING_VALUE.CHECK_DEF_FOR_INH)
                      //Pokud se precetl pravo funkce, ale ta je nastavena na kontrolu pouze default prav pak se rychle prejde do exekuce pro zjisteni prava pro objekt
                      locBolCacheFunctionRight = true;

                }
                ExecRights(inpAccountID, inpIDISObject, inpRightType, inpFunctionID, inpDefFuncValue, ref outResult, ref intRESULT_STATE, ref locIntFunctionRight, locBolCacheFunctionRight, ref localReader);
            }
            return intRESULT_STATE;
        }



        /// <summary>
        /// Takes the account directly and forwards to ExecCheckRights with default function value
        /// 0; outRefusalReason is not written.
        /// </summary>
        public RESULT_STATE CheckRights(Int32 inpAccountID, Int32 inpFunctionClassID, Int32 inpISObjectID, Int16 inpRightType, ref String outRefusalReason, ref Int16 outResult)
        {
            String strRefusalReasonForFunctionClass = String.Empty;
            Int32 intAccountID = 0;
            String strRefusalReasonForISObject = String.Empty;
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;

            Int32 intISObjectRightType = 0;
            intRESULT_STATE = this.ExecCheckRights(inpAccountID, inpISObjectID, inpRightType, inpFunctionClassID, intISObjectRightType, ref outResult);
            return intRESULT_STATE;
        }


        /// <summary>
        /// Called by all three CheckRights overloads. The object right is looked up under
        /// MicroCoreISObjectRight, an underscore and the right type, with the object ID as key; for
        /// example, right type 3 on object 42 uses the suffix "_3" and key "42". Only an Int16
        /// counts as a hit.
        /// </summary>
        private RESULT_STATE ExecCheckRights(Int32 inpAccountID, Int32 inpIDISObject, Int32 inpRightType, Int32 inpFunctionID, Int32 inpDefFuncValue, ref Int16 outResult)
        {
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;
            //Get cached value
            Int32 locIntFunctionRight = 0;
            Boolean locBolCacheFunctionRight = false;
            SqlDataReader localReader = null;


            //Nejdrive se zkusi precist z cache pravo k objektu..
            object varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreISObjectRight + "_" + inpRightType.ToString(), inpIDISObject.ToString(), inpAccountID, 0, 0, 0, 0);
            if ((varValue != null) && (varValue is Int16))
                outResult = Convert.ToInt16(varValue);
            else
            {
                //Nepovedlo se nacist, kontroluje se pravo k funkci, pokud pravo existuje pak se nastavi promenou rezim k optimalizaci
                varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionID.ToString(), inpAccountID, 0, 0, 0, 0);
                // On an object-right miss a cached Int16 function right is checked.
                // @CacheFuncRight is sent as true only when that value equals CHECK_DEF_FOR_INH,
                // otherwise as false, and ExecRights is called on every miss.
                if ((varValue != null) && (varValue is Int16))
                {
                    locIntFunctionRight = Convert.ToInt16(varValue);
                    if (locIntFunctionRight == (Int16)Settings.RIGHTS_SETTING_VALUE.CHECK_DEF_FOR_INH)
                        //Pokud se precetl pravo funkce, ale ta je nastavena na kontrolu pouze default prav pak se rychle prejde do exekuce pro zjisteni prava pro objekt
                        locBolCacheFunctionRight = true;

                }
                // The result state is passed by reference and set inside ExecRights, and
                // locIntFunctionRight is overwritten there from the procedure's second column.
                ExecRights(inpAccountID, inpIDISObject, inpRightType, inpFunctionID, inpDefFuncValue, ref outResult, ref intRESULT_STATE, ref locIntFunctionRight, locBolCacheFunctionRight, ref localReader);

            }
            return intRESULT_STATE;
        }





        /// <summary>
        /// Checks an object right alone by sending function ID 0 through the other ExecCheckRights
        /// overload; outRefusalReason is not written.
        /// </summary>
        public RESULT_STATE CheckRightsToISObject(Int32 inpAccountID, Int32 inpISObjectID, Int16 inpRightType, ref String outRefusalReason, ref Int16 outResult)
        {
            String strRefusalReasonForFunctionClass = String.Empty;
            Int32 intAccountID = 0;
            String strRefusalReasonForISObject = String.Empty;
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;
            Int32 locIntFDefault = 0;
            intRESULT_STATE = this.ExecCheckRights(inpAccountID, inpISObjectID, 0, inpRightType, ref outResult, locIntFDefault);

            return intRESULT_STATE;
        }




        /// <summary>
        /// Sends all six inputs to sp_Check_Rights and reads one row. Column 0, read as Int16,
        /// gives outResult as MicroCoreRightHandle.YES or NO. Column 1, read as Int32, sets
        /// locFunctionRight to 1 when it equals YES and to 0 otherwise.
        /// </summary>
        private RESULT_STATE ExecRights(Int32 inpAccountID, Int32 inpIDISObject, Int32 inpRightType, Int32 inpFunctionID, Int32 inpDefFuncValue, ref Int16 outResult, ref RESULT_STATE result, ref Int32 locFunctionRight, Boolean locCacheFuncRight, ref SqlDataReader locReader)
        {
            try
            {
                SqlParameter[] logParams = new SqlParameter[6];
                logParams[0] = new SqlParameter("@IDAccount", SqlDbType.Int);
                logParams[0].Value = inpAccountID;
                logParams[1] = new SqlParameter("@IDISObject", SqlDbType.Int);
                logParams[1].Value = inpIDISObject;
                logParams[2] = new SqlParameter("@RightType", SqlDbType.Int);
                logParams[2].Value = inpRightType;
                logParams[3] = new SqlParameter("@IDFunction", SqlDbType.Int);
                logParams[3].Value = inpFunctionID;
                logParams[4] = new SqlParameter("@DefFuncValue", SqlDbType.Int);
                logParams[4].Value = inpDefFuncValue;
                logParams[5] = new SqlParameter("@CacheFuncRight", SqlDbType.Bit);
                logParams[5].Value = locCacheFuncRight;
                


                // This ExecuteReader overload takes no CommandType, unlike the ExecuteNonQuery
                // calls in this class. The reader is handed back through locReader but closed in
                // the finally block here, so callers get a closed reader.
                locReader = _MicroCore.DBEngineMod.ExecuteReader("sp_Check_Rights", logParams);


                // With no row, result, outResult and locFunctionRight keep the values they came in
                // with and nothing is cached; both callers pass INITIALIZED as the state, so that
                // is what is returned.
                if (locReader.Read())
                {
                    //obsah rozh
                    if (locReader.GetInt32(1) == (Int16)MicroCoreRightHandle.YES)
                        locFunctionRight = 1;
                    else
                        locFunctionRight = 0;

                    //obsah posl
                    if (locReader.GetInt16(0) == (Int16)MicroCoreRightHandle.YES)
                        outResult = (Int16)MicroCoreRightHandle.YES;
                    else
                        outResult = (Int16)MicroCoreRightHandle.NO;

                    // Both entries store locFunctionRight, a boxed Int32 of 1 or 0, in the
                    // FunctionRight dependency group for 30 minutes. The first is filed under the
                    // function ID, the second under a type built from the object ID, with the
                    // function ID as key.
                    _MicroCore.CacheMod.Add(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionID.ToString(), locFunctionRight, inpAccountID, 0, 0, 0, 0, (int)MicroCoreCacheDependencyGroups.FunctionRight, DateTime.Now.AddMinutes(30));
                    _MicroCore.CacheMod.Add(CacheObjectTypes.MicroCoreISObjectRight + "_" + inpIDISObject.ToString(), inpFunctionID.ToString(), locFunctionRight, inpAccountID, 0, 0, 0, 0, (int)MicroCoreCacheDependencyGroups.FunctionRight, DateTime.Now.AddMinutes(30));



                    // FINISHED is set only after both cache entries have been added.
                    result = RESULT_STATE.FINISHED;

                }
            }
            catch (Exception CommonException)
            {
                // A column of another SQL type makes GetInt16 or GetInt32 throw, which ends here
                // as a logged error and SQL_QUERY_ERROR.
                _MicroCore.WriteError(CommonException, 1);
                result = RESULT_STATE.SQL_QUERY_ERROR;
            }
            finally
            {
                if (locReader != null) locReader.Close();
            }
            return result;
        }




        /// <summary>
        /// Provede overeni prav k dane tride funkci
        /// </summary>
        /// <param name="inpAccountID">Identifikator uctu</param>
        /// <param name="inpFunctionClassID">Identifikator tridy funkce</param>
        /// <param name="outRefusalReason">Reason of refusal</param>
        /// <param name="outResult">1 - access is allowed, 0 - denied.</param>
        /// <returns></returns>
        public RESULT_STATE CheckRightsToFunctionClass(Int32 inpAccountID, Int32 inpFunctionClassID, ref String outRefusalReason, ref Int16 outResult)
        {
            // Returns a cached Int16 function right if one is present. Otherwise it runs
            // sp_Check_Rights_To_Execute_Function, reads the output @isExecute, and caches the
            // mapped Int16 result under the same type and function ID it looked up.
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;
            // Starts at -1, and a NULL output keeps that value.
            Int32 intFunctionRight = -1;

            object varValue = _MicroCore.CacheMod.Get(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionClassID.ToString(), inpAccountID, 0, 0, 0, 0);
            if ((varValue != null) && (varValue is Int16))
            {
                outResult = Convert.ToInt16(varValue);
                intRESULT_STATE = RESULT_STATE.FINISHED;
            }
            else
            {
                try
                {
                    SqlParameter[] logParams = new SqlParameter[3];
                    logParams[0] = new SqlParameter("@IDAccount", SqlDbType.Int);
                    logParams[0].Value = inpAccountID;
                    logParams[1] = new SqlParameter("@IDFunction", SqlDbType.Int);
                    logParams[1].Value = inpFunctionClassID;
                    logParams[2] = new SqlParameter("@isExecute", SqlDbType.Int);
                    logParams[2].Direction = ParameterDirection.Output;
                    logParams[2].Value = intFunctionRight;



                    // Unlike sp_Check_Rights, this procedure is run with ExecuteNonQuery, so no
                    // reader is opened.
                    _MicroCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_Check_Rights_To_Execute_Function", logParams);


                    // A non-NULL output replaces -1. The value is then compared with
                    // RequestRoles.YES but reported as MicroCoreRightHandle.YES or NO, so any
                    // value other than RequestRoles.YES gives NO.
                    if ((logParams[2].Value != null) && (logParams[2].Value != DBNull.Value))
                        intFunctionRight = Convert.ToInt32(logParams[2].Value);
                    //obsah posl
                    if (intFunctionRight == (Int16)RequestRoles.YES)
                        outResult = (Int16)MicroCoreRightHandle.YES;
                    else
                        outResult = (Int16)MicroCoreRightHandle.NO;

                    // The Int16 answer goes into the FunctionRight group for 30 minutes;
                    // CheckRightsFunctionExecute reads the same key but accepts only Boolean
                    // values.
                    _MicroCore.CacheMod.Add(CacheObjectTypes.MicroCoreFunctionRight, inpFunctionClassID.ToString(), outResult, inpAccountID, 0, 0, 0, 0, (int)MicroCoreCacheDependencyGroups.FunctionRight, DateTime.Now.AddMinutes(30));

                    intRESULT_STATE = RESULT_STATE.FINISHED;

                }
                catch (Exception CommonException)
                {
                    _MicroCore.WriteError(CommonException, 1);
                    intRESULT_STATE = RESULT_STATE.SQL_QUERY_ERROR;
                }
            }
            // outRefusalReason is not written on any path of this method.
            return intRESULT_STATE;
        }




        /// <summary>
        /// Does supply right rigth type for a function class
        /// </summary>
        /// <param name="outRightType">Right type</param>
        /// <returns>Result of the action</returns>
        private Int32 CheckRightsToFunctionClassSupplyRT(ref Int16 outRightType)
        {
            // Returns INITIALIZED and leaves outRightType unchanged.
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            return intRESULT_STATE;

        }

        /// <summary>
        /// Does evaluate results of single checks to the result of the function class check to ISObject sample.
        /// </summary>
        /// <param name="inpRefusalReasonForFunctionClass">Refusal Reason For Function Class</param>
        /// <param name="inpRefusalReasonForISObject">Refusal Reason For ISObject</param>
        /// <param name="inpResultForFunctionClass">Result For Function Class</param>
        /// <param name="inpResultForISObject">Result For ISObject</param>
        /// <param name="outRefusalReason">Refusal Reason</param>
        /// <param name="outResult">Result</param>
        /// <returns>Result of the action</returns>
        private RESULT_STATE CheckRightsEvaluateResults(String inpRefusalReasonForFunctionClass, String inpRefusalReasonForISObject,
                                                    Int16 inpResultForFunctionClass, Int16 inpResultForISObject,
                                                    ref String outRefusalReason, ref Int16 outResult)
        {
            // Returns INITIALIZED without combining its inputs; outRefusalReason and outResult are
            // left unchanged.
            RESULT_STATE intRESULT_STATE = RESULT_STATE.INITIALIZED;

            return intRESULT_STATE;
        }
        #region Old Right checking






        /// <summary>
        /// Reads the rights to the object for rights holder 0 and hands them to
        /// EvaluateAccountRight, which sets nothing. The states of both calls are dropped and
        /// INITIALIZED is returned.
        /// </summary>
        private Int32 CheckAccountRight(Int32 inpAccountID, Int32 inpISObjectID, Int16 inpRightType, ref Int16 outResult)
        {
            RightsToISObject objRightsToISObject = new RightsToISObject();
            Int32 intRightsHolderID = 0;
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            _MicroCore.Users.Rights.RightsHolder.ReadRightsHolderRightsToISObject(inpISObjectID, intRightsHolderID, ref objRightsToISObject);

            this.EvaluateAccountRight(inpRightType, objRightsToISObject, ref outResult);

            return intRESULT_STATE;
        }

        /// <summary>
        /// Returns INITIALIZED and leaves outResult unchanged.
        /// </summary>
        private Int32 EvaluateAccountRight(Int16 inpRightType, RightsToISObject inpRightsToISObject, ref Int16 outResult)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            return intRESULT_STATE;
        }

        /// <summary>
        /// Sets up locals and returns INITIALIZED without reading rights or setting outResult.
        /// </summary>
        private Int32 CheckAccountGroupRight(Int32 inpAccountID, Int32 inpISObjectID, Int16 inpRightType, ref Int16 outResult)
        {
            ArrayList colResultsToEvaluate = new ArrayList();
            RightsToISObject objRightsToISObject = new RightsToISObject();
            Int32 intRightsHolderID = 0;
            Int32 intResultToEvaluate = 0;
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            return intRESULT_STATE;
        }

        /// <summary>
        /// Returns INITIALIZED and leaves outResult unchanged.
        /// </summary>
        private Int32 EvaluateAccountGroupRight(Int16 inpRightType, RightsToISObject inpRightsToISObject, ref Int16 outResult)
        {
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            return intRESULT_STATE;
        }

        /// <summary>
        /// Looks up the rights holder for role 0, reads that holder's rights to the object and
        /// passes them to EvaluateRoleRight. INITIALIZED is returned whatever those calls report.
        /// </summary>
        private Int32 CheckRoleRight(Int32 inpAccountID, Int32 inpISObjectID, Int16 inpRightType, ref String outRefusalReason, ref Int16 outResult)
        {
            Int32 intRoleID = 0;
            Int32 intRightsHolderID = 0;
            RightsToISObject objRightsToISObject = new RightsToISObject();
            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;


            _MicroCore.Users.Accounts.Role.ReadRoleRightsHolderID(intRoleID, ref intRightsHolderID);

            _MicroCore.Users.Rights.RightsHolder.ReadRightsHolderRightsToISObject(inpISObjectID, intRightsHolderID, ref objRightsToISObject);

            this.EvaluateRoleRight(inpRightType, objRightsToISObject, ref outRefusalReason, ref outResult);

            return intRESULT_STATE;
        }

        /// <summary>
        /// Returns INITIALIZED and leaves both out arguments unchanged.
        /// </summary>
        private Int32 EvaluateRoleRight(Int16 inpRightType, RightsToISObject inpRightsToISObject, ref String outRefusalReason, ref Int16 outResult)
        {

            Int32 intRESULT_STATE = (Int32)RESULT_STATE.INITIALIZED;

            return intRESULT_STATE;
        }
        #endregion
    }
}
