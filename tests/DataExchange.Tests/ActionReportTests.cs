using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataTransfer;
using Xunit;

namespace DataExchange.Tests
{
	/// <summary>What the exchange reports of its actions: steps to the client, results to the protocols.</summary>
	[Collection("Shop")]
	public class ActionReportTests
	{
		readonly ShopInstallation shop;

		public ActionReportTests(ShopInstallation shop)
		{
			this.shop = shop;
		}

		[Fact]
		public void AnActionOnTheSideWorker_HasItsResultInTheSecondProtocol()
		{
			string folder = Path.Combine(shop.Work, Guid.NewGuid().ToString("N"));
			UserData data = new UserData(new ConfigTable());
			data.OutputDir = Path.Combine(folder, "out");
			data.DestDir = Path.Combine(folder, "dest");
			Directory.CreateDirectory(data.OutputDir);
			FinishLocalExportAction action = new FinishLocalExportAction(data);
			action.RunAction();

			ProcessBackgroundWorker worker = new ProcessBackgroundWorker();
			worker.WorkerReportsProgress = true;
			worker.ProtocolWriter = new ProtocolWriter(Path.Combine(folder, "protocol.xml"));
			worker.ProtocolWriterSec = new ProtocolWriter(Path.Combine(folder, "protocol_sec.xml"));
			// the side worker's events, as it hands them to the exchange's worker
			worker.worker_ProgressChanged(this, new ProgressChangedEventArgs(0, new ActionStructure { _Action = action, EventArgs = new MainExchanger.InitActionArgs() }));
			worker.worker_ProgressChanged(this, new ProgressChangedEventArgs(0, new ActionStructure { _Action = action, EventArgs = new MainExchanger.FinishActionArgs(action.FinishState, action.Guid) }));
			worker.ProtocolWriterSec.Close();
			worker.ProtocolWriter.Close();

			XmlDocument protocol = new XmlDocument();
			protocol.Load(worker.ProtocolWriterSec.FileName);
			Assert.Equal("SUCCESS", protocol.SelectSingleNode("/PROTOCOL/ACTION[@Name='FinishLocalExportAction']/RESULT")?.InnerText);
		}
	}
}
