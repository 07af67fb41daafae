/*
 * Runs the mailing exchange as numbered steps. The normal path has an optional preview dialog,
 * then the shop login and send-mailing web requests. When the mailing is only to be completed, it
 * sends a single complete-mailing request instead. Each step is opened with Next, which can set
 * the cancel flag, and is closed with RunFinishSubAction.
 */
using Quaretix.InShop.DataTransfer;
using System.Threading;

namespace Quaretix.InShop.DataExchange
	{
	public class MailingAction : BaseExchangeAction
		{
		private DataTransporter _Transfer;
		private UserData _UserData;

		protected override void Load()
			{
			// The step count is the login and send steps, plus one more when a preview is shown
			// first. It is set before base.Load() runs.
			_Count = _UserData.WithPreview ? 3 : 2;
			base.Load();
			}

		public MailingAction(DataTransporter Transfer, UserData UserData)
			{
			_Transfer = Transfer;
			_UserData = UserData;
			}

		protected override EnumFinishState ProcessAction()
			{
			if (!_UserData.CompleteMailing)
				{
				if (_UserData.WithPreview)
					{
					Next(EnumAction.MAILINGPREVIEW.ToString(), 1, out _Cancel, EnumFinishState.UNDEFINED);
					//Get preview form
					PreviewForm form = new PreviewForm();
					form.Url = _UserData.ConfigTable.WWWAddress;
		
					// Windows Forms dialogs need a single-threaded apartment, so the dialog runs
					// on its own STA thread. Join blocks until the dialog closes, so form.Result
					// is read only after the user has answered.
					ThreadStart threadDelegate = new ThreadStart(form.ShowPreviewForm);
					Thread newThread = new Thread(threadDelegate);
					newThread.SetApartmentState(ApartmentState.STA);
					newThread.Start();
					newThread.Join();

					//Check continue
					if (!form.Result)
						return EnumFinishState.CANCELLED;
					RunFinishSubAction(EnumFinishState.SUCCESS);
					}

				Next(EnumAction.LOGIN.ToString(), 2, out _Cancel, EnumFinishState.SUCCESS);
				if (_Cancel) return EnumFinishState.CANCELLED;
				_Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);
				RunFinishSubAction(EnumFinishState.SUCCESS);
				Next(EnumAction.SENDMAILING.ToString(), 3, out _Cancel, EnumFinishState.SUCCESS);
				if (_Cancel) return EnumFinishState.CANCELLED;
				_Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.SENDMAILING, null);

				RunFinishSubAction(EnumFinishState.SUCCESS);
				return EnumFinishState.SUCCESS;
				}
			else
				{
				// Completing a mailing skips preview, login and sending; it is a single request
				// announced as step 2.
				Next(EnumAction.COMPLETEMAILING.ToString(), 2, out _Cancel, EnumFinishState.UNDEFINED);
				if (_Cancel) return EnumFinishState.CANCELLED;
				_Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.COMPLETEMAILING, null);
				RunFinishSubAction(EnumFinishState.SUCCESS);
				return EnumFinishState.SUCCESS;
				}
			}
		}
	}
