using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using static Quaretix.InShop.DatabaseLayer.DBEngine;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Základní rozhraní ovladače pro komunikaci program a databáze
    /// </summary>
    public abstract class DataProvider
    {
        /// <summary>
        ///  Databáze s relacemi vazeb (zdrojová-cílová hodnota/technologie)
        /// </summary>
        private IRelationDatabase relationDatabase;

        /// <summary>
        /// Konfigurace datového konektoru
        /// </summary>
        protected Configuration Configuration;

        #region Public vlast
        protected IRelationDatabase RelationDatabase
        {
            get { return relationDatabase; }
            private set { relationDatabase = value; }
        }

        public event EventHandler<EventArgs<States>> SelectCompleted;
        public event EventHandler<EventArgs<Exception>> SelectFailed;
        public event EventHandler<EventArgs<States>> UpdateCompleted;
        public event EventHandler<EventArgs<Exception>> UpdateFailed;
        public event EventHandler<DebugEventArgs> DebugEvent;

        #endregion

        #region abstract method

        /// <summary>
        /// Odeslaní informací z programu do systému
        /// </summary>
        /// <param name="channel"></param>
        public abstract void Select(Channel channel);

        /// <summary>
        /// Odeslaní informací ze systému do programu
        /// </summary>
        /// <param name="channel"></param>
        public abstract void Update(Channel channel);
        #endregion

        #region Protected constructors

        /// <summary>
        /// Both dependencies are stored as given; a null is not checked here.
        /// </summary>
        protected DataProvider(Configuration configuration, IRelationDatabase relationDatabase)
        {
            Configuration = configuration;
            RelationDatabase = relationDatabase;
        }

        #endregion

        #region Parsování SQL příkazu
        /// <summary>
        /// parsování textového dotazu obsahující speciální identifikátory ve tvaru '{:IDENTIFIKATOR}'
        /// identifikátor je nahrazen názvem a hodnotou parametru z konfigurace,
        /// pokud parametr nemá hodnotu a jeho pravidlo použití to nepovoluje, je nahrazen prázdným textem
        ///  Viz InShopSoapClient QueryIdentifiers
        /// </summary>
        /// <param name="query">SQL dotaz s identifikátory</param>
        /// <param name="parameters">parametry odpovídající tuuto databázi</param>
        /// <returns></returns>
        protected virtual string ParseQueryString(Mode mode, string query, IEnumerable<QueryParameter> parameters)
        {
            // Parameter name and value are concatenated with nothing between, e.g. name "id=" and
            // value "5" give "id=5".
            const string xPattern = "{0}{1}";

            if (string.IsNullOrEmpty(query))
                return string.Empty;

            // Splitting on "{:" leaves each identifier at the start of the following piece, e.g.
            // "a{:X}b" gives "a" and "X}b".
            string[] values = query.Split(new string[] { "{:" }, StringSplitOptions.None);
            // No opening marker anywhere, so the query is returned untouched.
            if (values.Length == 1)
            {
                //no item db
                return query;
            }

            StringBuilder result = new StringBuilder();
            string identifier;
            string value;
            string name;
            string xmlValue;
            int delimiter;
            List<QueryParameter> paraResults;
            QueryParameter para = null;

            foreach (string item in values)
            {
                // The first piece, or any piece without a closing brace, is plain text and is
                // copied verbatim.
                delimiter = item.IndexOf('}');
                if (delimiter < 0)
                {
                    //není to identifikátor, nebudu to zpracovávat
                    result.Append(item);
                    continue;
                }

                identifier = item.Substring(0, delimiter);
                name = null;          
                para = null;

                // An identifier with no configured parameter in any mode is an error rather than
                // being replaced with nothing.
                paraResults = parameters.Where(par => par.Identifier == identifier).ToList();

                if (paraResults.Count == 0)
                    throw new ParseQueryStringException(string.Format(ExceptionsMessages.ParseQueryStringException, query, identifier));

                // Narrows to the current mode; more than one match is ambiguous and throws, none
                // falls back to the overridable handler.
                paraResults = paraResults.Where(par => par.Mode == mode).ToList();

                if (paraResults.Count == 0)
                    para = GetParameterForUknowMode(mode, identifier, paraResults);
                else if (paraResults.Count == 1)
                    para = paraResults[0];
                else
                    throw new ParseQueryStringException(string.Format(ExceptionsMessages.ParseQueryStringException, query, identifier));

                // Non-empty values are always emitted; otherwise Always emits even null/empty,
                // IfNotNull emits an empty string but not null.
                if (para.UsageRule == QueryParameter.UsageRules.Always || (!string.IsNullOrEmpty(para.Value)))
                    name = string.Format(xPattern, para.Name, para.Value);
                else if (para.UsageRule == QueryParameter.UsageRules.IfNotNull && para.Value != null)
                    name = string.Format(xPattern, para.Name, para.Value);
                else
                    name = string.Empty;

                // Text after the closing brace is kept, so "a{:X}b" with name "n=" and value "1"
                // yields "an=1b".
                result.AppendFormat("{0}{1}", name, item.Substring(delimiter + 1));
            }

            return result.ToString();
        }

        // pokud nenajde pravidla v konfigu
        protected virtual QueryParameter GetParameterForUknowMode(Mode mode, string identifier, List<QueryParameter> parameters)
        {
            throw new NotImplementedException();
        }

        #endregion Parsování SQL příkazu

        #region Další virtuální metody

        /// <summary>
        /// velmi specifická metoda pouze pro datové konektory postavené nad Interdatou
        /// </summary>
        /// <returns></returns>
        protected virtual States AnalyzeSelectResult(Channel channel)
        {
            // Default gives Undefine; subclasses override to interpret the channel result.
            return States.Undefine;
        }

        /// <summary>
        /// velmi specifická metoda pouze pro datové konektory postavené nad Interdatou
        /// </summary>
        /// <returns></returns>
        protected virtual States AnalyzeUpdateResult(Channel channel)
        {
            return States.Undefine;
        }

        #endregion Další virtuální metody

        #region OnEvents
        #region kontrola DEBUG output
        /// <summary>
        /// jednoduchá metoda pro kontrolu vstupů a výstupů za jizdy, zda ja trasport spravne
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void debugMessage(string msg)
        {
            OnDebugEvent(new DebugEventArgs {Message = msg});
        }

        #endregion

        protected virtual void OnSelectCompleted(EventArgs<States> e)
        {
            // Checks for subscribers because raising an event with none attached would throw
            // NullReferenceException.
            if(SelectCompleted != null)
                SelectCompleted(this, e);
        }

        protected virtual void OnSelectFailed(EventArgs<Exception> e)
        {
            if (SelectFailed != null)
                SelectFailed(this, e);
        }

        protected virtual void OnUpdateCompleted(EventArgs<States> e)
        {
            if (UpdateCompleted != null)
                UpdateCompleted(this, e);
        }

        protected virtual void OnUpdateFailed(EventArgs<Exception> e)
        {
            if (UpdateFailed != null)
                UpdateFailed(this, e);
        }

        protected virtual void OnDebugEvent(DebugEventArgs e)
        {
            if (DebugEvent != null)
                DebugEvent(this, e);
        } 
        #endregion
    }
}
