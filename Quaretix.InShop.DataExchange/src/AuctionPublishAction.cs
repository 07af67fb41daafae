/*
 * Checks each new auction with the portal and publishes it when the check passes, marking the
 * result on each auction. Load must run first: it creates the provider and the connector that
 * ProcessAction uses. ProcessAction loads the new auctions, reports their count to Next, and then
 * runs verification and publishing for each one in turn. After each auction, Progress can set
 * _Cancel, which ends the loop. Failed auctions are collected by UniqueID in _ErrorData, which is
 * then stored in UserData.ActionParams.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.DataExchange.Properties;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Verifies every new auction with the portal and publishes those that pass, recording the
    /// outcome on each auction.
    /// </summary>
    public class AuctionPublishAction : BaseExchangeAction
    {
        private Quaretix.InShop.BusinessLayer.BusinessCore _Core = null;
        private Quaretix.InShop.DataTransfer.UserData _UserData = null;

        private Quaretix.InShop.DataExchange.ImportErrorTable _ErrorTable = null;

        private Quaretix.InShop.Modules.Aukro.AukroConnector _Connector = null;
        private Quaretix.InShop.Modules.Aukro.AuctionProvider _Provider = null;

        private Dictionary<string, string> _ErrorData = new Dictionary<string, string>();

        public AuctionPublishAction(Quaretix.InShop.BusinessLayer.BusinessCore core, Quaretix.InShop.DataTransfer.UserData userData)
            : base()
        {
            this._Core = core;
            this._UserData = userData;
        }

        protected override void Load()
        {
            Quaretix.InShop.Modules.Aukro.AukroBaseModule m = new Quaretix.InShop.Modules.Aukro.AukroBaseModule(this._Core);

            this._Provider = m.GetAukroczProvider();
            // The connector works with the provider that was just created, so both fields must be
            // set before ProcessAction runs.
            this._Connector = new Quaretix.InShop.Modules.Aukro.AukroConnector(this._Core, this._Provider);

            this._Connector.url = this._UserData.ConfigTable.WWWAddress.Replace("http://","");

            // Set before base.Load, so progress is reported as one step.
            this._Count = 1;
            base.Load();
        }

        protected override void Next(string actionName, Int64 count, out bool cancel, EnumFinishState previousState)
        {
            base.Next(actionName, count, out cancel, previousState);
        }

        protected override EnumFinishState ProcessAction()
        {

            EnumFinishState res = EnumFinishState.SUCCESS;
            EnumFinishState res_ = EnumFinishState.UNDEFINED;

            Quaretix.InShop.Modules.Aukro.AuctionCollection auctions = this._Provider.Auctions.GetNewAuctions();

            // SUCCESS is passed as the previous state.
            this.Next(EnumAction.AUKRO_SENDAUCTIONS.ToString(), auctions.Count, out this._Cancel, EnumFinishState.SUCCESS);

            bool ret = false;
            float aukPrice = 0;
            string ErrorCode = "";

            // Next may already have set _Cancel, in which case no auction is processed.
            for (int i = 0; i < auctions.Count && !this._Cancel; i++)
            {
                // ErrorCode is reused by both calls, so a failed verification records its own code
                // because publishing is skipped.
                ret = this._Connector.verifikujAukci(auctions[i] as Quaretix.InShop.Modules.Aukro.Auction
                                                    ,out aukPrice, out ErrorCode);

                // Publishing runs only after a successful verification; either failure lands in
                // the same error branch.
                if (ret) ret = this._Connector.vystavAukci(auctions[i] as Quaretix.InShop.Modules.Aukro.Auction, out ErrorCode);
                if (ret == false)
                {
                    // Dictionary.Add throws if two failed auctions share a UniqueID.
                    this._ErrorData.Add((auctions[i] as Quaretix.InShop.Modules.Aukro.Auction).UniqueID, ErrorCode);
                    (auctions[i] as Quaretix.InShop.Modules.Aukro.Auction).IsVerified = new Boolean?(false);
                    (auctions[i] as Quaretix.InShop.Modules.Aukro.Auction).VerifyMessage = ErrorCode;
                    // Once set, WITHERRORS is not reset by later successful auctions.
                    res = EnumFinishState.WITHERRORS;
                }
                else
                {
                    ((auctions[i] as Quaretix.InShop.Modules.Aukro.Auction)).IsVerified = new Boolean?(true);
                }
                // i counts from zero against the auctions.Count given to Next.
                this.Progress(i, string.Empty, out this._Cancel);
            }
            // The failed auctions with their error codes, for the result window of the caller.
            this._UserData.ActionParams["auctionpublish"] = this._ErrorData;
            // A cancel outranks WITHERRORS, but the errors collected so far have already been
            // published for the caller.
            if (this._Cancel) return EnumFinishState.CANCELLED;
            // Stays SUCCESS when no auction failed, including when there were none.
            return res;
        }

        protected override void UnLoad()
        {
            base.UnLoad();
        }

    }
}
