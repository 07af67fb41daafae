/*
 * Event data for an exchange outcome: finish state, phase name, error table and exception.
 */
using System;
using System.Data;

namespace Quaretix.InShop.DataExchange
{
    public class ResultData : System.EventArgs
    {

        public DataTable Errors;
        public Exception Error;        
        public EnumFinishState Result;

        public ResultData() { }

        public string Phase;

    }
}
