/*
 * Sends a summary of a completed data exchange to the InShop control web service. The summary
 * records the connector type, the exchange type, the source address, and per entity the total
 * number of transferred records. Exceptions raised while building or sending the record are caught
 * and ignored, so a logging problem does not interrupt the caller. The service proxy is disposed
 * in the finally block whenever it was created.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataExchange.InShopServices;

namespace Quaretix.InShop.DataExchange
{
    public class DataConnectorLogerClient
    {
        public static void LogRecord(DataConnector dataConnector, string wwwAddress, string exchangeType, ExecutedCompletedEventArgs executedCompleted)
        {
            InShopControlService service = null;
            try
            {
                try
                {
                    // An address without a dot, such as "localhost", is not logged at all, and no
                    // service call is made.
                    if (!wwwAddress.Contains("."))
                        return;
                    LogRecord logRecord = new LogRecord();
                    // The runtime class name of the connector is logged, not the declared type.
                    logRecord.ConnectorName = dataConnector.GetType().Name;
                    logRecord.ExchangeType = exchangeType;
                    logRecord.Source = wwwAddress;

                    List<EntityTransferLogRecord> transfers = new List<EntityTransferLogRecord>();
                    EntityTransferLogRecord etlr;
                    foreach (ExchangeEntity entity in executedCompleted.ExchangeEntites)
                    {
                        etlr = new EntityTransferLogRecord();
                        etlr.EntityName = entity.Name;
                        foreach (Transfer entityTransfer in entity.Transfers)
                        {
                            // Count adds up the sizes of every record list in every transfer of
                            // the entity. For example, two transfers with lists of 3 and 5
                            // records, and 2 records, give 10.
                            foreach (List<TransferRecord> transferedEntry in entityTransfer.TransferRecords.Values)
                            {
                                etlr.Count += transferedEntry.Count;
                            }
                        }
                        transfers.Add(etlr);
                    }
                    logRecord.EntityTransfers = transfers.ToArray();
                    service = new InShopControlService();
                    service.LogRecord(logRecord);
                }
                catch (Exception) 
                {
                }
            }
            finally
            {
                if (service != null)
                    service.Dispose();
            }
        }
    }
}
