/*
 * Lets the user pick a local image file, either by typing a path or through an open-file dialog,
 * and reports changes to its owner through two events. Typed edits start a 300 ms timer. When it
 * fires, DataChanged is raised only if the trimmed path names an existing file, so a burst of
 * keystrokes becomes one check. Choosing a file in the dialog stops the timer and raises
 * FileSelected instead. Infrastructure must be set before the browse button is used, because the
 * label and dialog filter come from its language manager.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.ImageSelector
{
	public partial class ImageFileControl : UserControl
	{
		public ImageFileControl()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Nesting counter: each lockEvents pairs with an unlockEvents, and text changes start the
		/// timer only while the counter is zero. unlockEvents never takes it below zero.
		/// </summary>
		private int _eventsLock = 0;
		private bool eventsLocked()
		{
			return _eventsLock > 0;
		}
		private void lockEvents()
		{
			this._eventsLock++;
		}
		private void unlockEvents()
		{
			if (this._eventsLock > 0)
				this._eventsLock--;
		}

		private DesignerInfrastructure infrastructure;

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set
			{
				infrastructure = value;
				if (infrastructure != null)
					UpdateGUI();
			}
		}
		private void btnSelectFile_Click(object sender, EventArgs e)
		{
			openDialog.Filter = infrastructure.LanguageManager.GetString(_FilterTextID);
			// Opens the dialog in the folder of the current path and preselects that file. For
			// example, C:\img\a.png opens in C:\img.
			if (!string.IsNullOrEmpty(FileName))
			{
				openDialog.InitialDirectory = Path.GetDirectoryName(FileName);
				openDialog.FileName = FileName;
			}

			if (openDialog.ShowDialog() == DialogResult.OK)
			{
				tbFileName.Text = openDialog.FileName;
				// Assigning the text above fires TextChanged, which starts the timer. Turning the
				// timer off here means a dialog pick raises only FileSelected, with no later
				// DataChanged.
				timer1.Enabled = false;
				invokeFileSelected();
			}

			
		}

		private void invokeFileSelected()
		{
			if ( this.FileSelected != null ) this.FileSelected( this, new EventArgs() );
		}

		/// <summary>
		/// Language-manager string ID used as the dialog filter. It is read again on each browse
		/// click, so a change takes effect at the next click.
		/// </summary>
		private int _FilterTextID = 546;

		public int FilterTextID
		{
			get { return _FilterTextID; }
			set { _FilterTextID = value; }
		}

		private void UpdateGUI()
		{
			lblFileName.Text = infrastructure.LanguageManager.GetString(545);

			openDialog.Filter = infrastructure.LanguageManager.GetString(_FilterTextID);
		}

		public string FileName
		{
			get { return tbFileName.Text.Trim(); }
			set
			{
				// The lock stops a value set from code from starting the timer and raising
				// DataChanged.
				lockEvents();
				tbFileName.Text = value;
				unlockEvents();
			}
		}

		private void tbFileName_TextChanged(object sender, EventArgs e)
		{
			if (!eventsLocked())
				timer1.Enabled = true;
		}

		public event System.EventHandler DataChanged;
		public event System.EventHandler FileSelected;

		private void invokeDataChanged()
		{
			if ( this.DataChanged != null ) this.DataChanged( this, new EventArgs() );
		}

		private void tbFileName_Leave(object sender, EventArgs e)
		{
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Turned off first, so each burst of typing yields at most one existence check.
			timer1.Enabled = false;

			string fileName = tbFileName.Text.Trim();

			if (!string.IsNullOrEmpty(fileName))
			{
				if (File.Exists(fileName))
				{
					invokeDataChanged();
				}
			}
		}
	}
}
