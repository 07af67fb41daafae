using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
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
		public void AnImportFromFile_ReportsAsManyFinishingStepsAsItAnnounced()
		{
			string config = ShopInstallation.Folder(Path.Combine("Data", "vatrates_cfg.xml"));
			string folder = Path.Combine(shop.Work, "vatrates-steps");
			MainExchanger export = shop.CreateExchanger();
			export.UserData.ExportXmlDocument = config;
			export.UserData.ExchangeMode = EnumExchangeMode.ALL;
			export.UserData.DestDir = folder;
			Assert.Equal(EnumFinishState.SUCCESS, ShopInstallation.Run(export, export.OnlyExportFromDB).Result);

			MainExchanger import = shop.CreateExchanger();
			import.UserData.ImportXmlDocument = config;
			import.UserData.ExchangeMode = EnumExchangeMode.ALL;
			Guid finish = Guid.Empty;
			int announced = -1, steps = 0;
			bool finished = false;
			object sync = new object();
			import.OnBeforeAction += (string[] actions, out Guid[] guids) =>
			{
				guids = new Guid[actions.Length];
				for (int i = 0; i < actions.Length; i++)
				{
					guids[i] = Guid.NewGuid();
					if (actions[i] == "FinishDownloadAction")
						finish = guids[i];
				}
			};
			import.OnInitAction += args =>
			{
				lock (sync)
					if (args.GuidAction == finish)
						announced = args.MaxValue;
				args.InitFinishedSignal.Set();
			};
			import.OnNextAction += args => { lock (sync) if (args.ParentGuid == finish) steps++; };
			import.OnFinishAction += args => { lock (sync) if (args.Guid == finish) finished = true; };
			Assert.Equal(EnumFinishState.SUCCESS, ShopInstallation.Run(import, () => import.OnlyImportToDB(folder)).Result);

			Assert.True(SpinWait.SpinUntil(() => { lock (sync) return finished; }, TimeSpan.FromSeconds(30)));
			lock (sync)
				Assert.Equal(steps, announced);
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
