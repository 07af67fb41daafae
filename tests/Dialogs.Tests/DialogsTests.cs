/*
 * Answers the Designer's modal dialogs from the same thread that shows them. Answer starts a
 * WinForms timer before the blocking Show call; the modal loop pumps the timer's ticks, and the
 * tick handler runs the test's answer on the first visible form of the wanted type. Czech loads
 * the language plug-in for dialogs that take a language manager, Button finds a named button at
 * any depth, and Descendants walks a control tree. Each test asserts after Show returns, on values
 * the answer captured.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.Dialogs
{
	/// <summary>
	/// The Designer's message and query dialogs, answered by code: a timer waits for the modal window and
	/// presses its button (and closes it anyway after a while, so a fault can't hang the run).
	/// </summary>
	public class DialogsTests
	{
		/// <summary>
		/// CodeBase gives the assembly's location as a URI; LocalPath turns it into a file path,
		/// and the folder of that path is the test folder.
		/// </summary>
		static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(DialogsTests).Assembly.CodeBase).LocalPath);

		// The Designer's language: the Czech plug-in from out/Languages.
		static LanguageManager Czech()
		{
			LanguageManager lm = new LanguageManager();
			lm.LanguageDirectory = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "Languages"));
			lm.LoadLanguages();
			Assert.True(lm.SelectLanguage("cs-CZ"));
			return lm;
		}

		/// <summary>Runs answer on the first shown form of type T, then closes it after 10 s if still open.</summary>
		static void Answer<T>(Action<T> answer) where T : Form
		{
			// A Windows Forms timer ticks on the thread's message loop, so it fires inside the
			// dialog's modal loop. It must be started before Show, which does not return until the
			// dialog closes.
			Timer timer = new Timer();
			timer.Interval = 100;
			int ticks = 0;
			// Once found, the form is kept, so the answer runs only once even while the form stays
			// open.
			T answered = null;
			timer.Tick += delegate
			{
				ticks++;
				if (answered == null)
				{
					answered = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
					if (answered != null)
						answer(answered);
				}
				// After more than 100 ticks of 100 ms (about ten seconds), every open form of type
				// T gets DialogResult.Abort, which closes a modal form. Otherwise the timer stops
				// once the answered form has been disposed.
				if (ticks > 100)
				{
					timer.Stop();
					foreach (T f in Application.OpenForms.OfType<T>().ToArray())
						f.DialogResult = DialogResult.Abort;
				}
				else if (answered != null && answered.IsDisposed)
					timer.Stop();
			};
			timer.Start();
		}

		static Button Button(Form form, string name)
		{
			// The search covers all child levels; Single throws unless exactly one control has the
			// name, and the cast throws if that control is not a Button.
			return (Button)form.Controls.Find(name, true).Single();
		}

		[Fact]
		public void StandardDialogShowsTheMessageAndReturnsThePressedButton()
		{
			string shownCaption = null, shownText = null;
			Answer<DropShadowForm>(form =>
			{
				shownCaption = form.Text;
				// OfType on Controls sees direct children only, so the label must sit directly on
				// the form.
				shownText = form.Controls.OfType<AVHTMLLabel>().Single().Text;
				Button(form, "noButton").PerformClick();
			});

			// The answer presses No, so among Yes, No and Cancel the returned result shows which
			// button was pressed.
			DialogResult result = StandardHTMLDialog.Show("Smazání", "Smazat položku <b>Boty</b>?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

			Assert.Equal(DialogResult.No, result);
			Assert.Equal("Smazání", shownCaption);
			Assert.Equal("Smazat položku <b>Boty</b>?", shownText);
		}

		[Fact]
		public void DontAskAgainCheckBoxIsReturnedWithTheAnswerAndButtonsSpeakTheLanguage()
		{
			string yesText = null, noText = null;
			Answer<DropShadowForm>(form =>
			{
				yesText = Button(form, "yesButton").Text;
				noText = Button(form, "noButton").Text;
				// Ticking the box before pressing Yes is what the ref argument must carry back.
				form.Controls.OfType<CheckBox>().Single().Checked = true;
				Button(form, "yesButton").PerformClick();
			});

			bool dontAskAgain = false;
			// Passing the Czech language manager is what makes the buttons read "Ano" and "Ne".
			DialogResult result = StandardHTMLDialog.Show("Uložit", "Změna v textu nebyla uložena. Uložit?", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				Czech(), true, ref dontAskAgain);

			Assert.Equal(DialogResult.Yes, result);
			Assert.True(dontAskAgain);
			Assert.Equal("Ano", yesText);
			Assert.Equal("Ne", noText);
		}

		[Fact]
		public void MemoryBoxReturnsTheToAllAnswerAndEscapeCancels()
		{
			Answer<DropShadowForm>(form => Button(form, "yesallButton").PerformClick());
			Assert.Equal(MemoryDialogResult.YesToAll,
				StandardHTMLDialog.Show("Aukce", "Výrobek už je v aukci. Vytvořit další?", MemoryBoxButtons.YesNoAll, null, MessageBoxIcon.Information));

			// Escape closes the box without a tagged button: the answer is Cancel, not a remembered one.
			Answer<DropShadowForm>(form => form.DialogResult = DialogResult.Cancel);
			// Setting DialogResult directly closes the box the way Escape does, with no button
			// pressed, and the result must then be Cancel.
			Assert.Equal(MemoryDialogResult.Cancel,
				StandardHTMLDialog.Show("Aukce", "Výrobek už je v aukci. Vytvořit další?", MemoryBoxButtons.YesNoAllCancel, null, MessageBoxIcon.Information));
		}

		[Fact]
		public void TimedDialogAnswersItsTimeOutButtonWhenNobodyDoes()
		{
			// The Designer's exit question: HTMLDialog(30, No); here one second.
			using (HTMLDialog dialog = new HTMLDialog(1, DialogResult.No))
			{
				// No Answer is set up here, so only the dialog's own one-second time-out can close
				// it, with its time-out button No.
				DateTime start = DateTime.Now;
				Assert.Equal(DialogResult.No, dialog.Show("Konec", "Ukončit program?", MessageBoxButtons.YesNo));
				Assert.InRange((DateTime.Now - start).TotalSeconds, 1.5, 8);
			}
		}

		[Fact]
		public void InputQueryReturnsTheTypedNameAndTheCheckBox()
		{
			// Only the Czech language manager and an empty DesignerPaths are given; every other
			// service is null.
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(null, null, null, null, null, Czech(), new DesignerPaths(), null, null, null, null, null);
			string okText = null;
			Answer<InputQuery>(form =>
			{
				okText = form.ButtonOK.Text;
				form.LabeledEdit.Text = "Levné boty";
				// Descendants reaches check boxes inside nested containers, which Controls.OfType
				// alone would miss.
				foreach (CheckBox box in Descendants(form).OfType<CheckBox>())
					box.Checked = false;
				form.ButtonOK.PerformClick();
			});

			// FilterEditHelper.CreateFilter: the generated name, "use now" preset.
			string name;
			// Starting at true shows that the ref argument really takes the unticked box back.
			bool useFilter = true;
			// The arguments are the caption, the two prompt texts, the field label, the preset
			// name "Filtr 1" and the check box text.
			Assert.True(InputQuery.Show("Nový filtr vytvořen", "Potvrďte název nového filtru", "Potvrďte název nového filtru", "Název", "Filtr 1",
				"Ihned aktivovat filtr", infrastructure, out name, ref useFilter));

			Assert.Equal("Levné boty", name);
			Assert.False(useFilter);
			Assert.Equal("OK", okText);
		}

		static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
		{
			// Depth-first and in order: each control is yielded before its children, through
			// nested iterators.
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in Descendants(c))
					yield return d;
			}
		}
	}
}
