/*
 * Tests the lockout panel and the main window through their controls. Answered runs an action
 * while Dialogs answers every message box and returns the texts shown, so each step can check both
 * the data and the messages. The window test walks New, Open and Save with each answer to the
 * unsaved changes question.
 */
using System.IO;
using System.Windows.Forms;
using Calvelin.Scaner.SS;
using Xunit;

namespace Calvelin.Scaner.SS.Tests
{
	public class MainFormTests
	{
		static string Message(SntlMsgId id)
		{
			return SentinelMessage.GetMessage(id);
		}

		/// <summary>
		/// Runs an action that may show message boxes, answers them, and returns their texts.
		/// </summary>
		static string[] Answered(DialogResult answer, System.Action action)
		{
			// Dialogs is created before the action so that boxes shown during it are answered, and
			// disposed once the texts are read.
			using (Dialogs dialogs = new Dialogs { Answer = answer })
			{
				action();
				return dialogs.Texts.ToArray();
			}
		}

		[Fact]
		public void LockoutListKeepsItsRules()
		{
			Database.Clear();
			SearchLockoutPanel panel = new SearchLockoutPanel(Database.SearchLockouts);
			Form form = new Form();
			form.Controls.Add(panel);
			form.Show();
			// The controls are found by the Name given to them in InitializeComponent.
			TextBox box = (TextBox)panel.Controls["frequencyTextBox"];
			ListBox list = (ListBox)panel.Controls["frequencyListBox"];
			System.Func<string, string[]> add = text => {
				box.Text = text;
				return Answered(DialogResult.OK, () => ((Button)panel.Controls["addButton"]).PerformClick());
			};

			Assert.Empty(add("162.55"));
			Assert.Empty(add("25.5"));
			// Sorting puts 25.5 before 162.55, whatever the order they were added in.
			Assert.Equal("25.5000", list.Items[0].ToString());
			Assert.Equal("162.5500", list.Items[1].ToString());
			Assert.True(Database.IsModified());
			Assert.Equal(new[] { Message(SntlMsgId.Duplicated_GlobalAvoids) }, add("162.5500"));
			Assert.Equal(new[] { Message(SntlMsgId.InvalidFrequency) }, add("600"));
			Assert.Equal(new[] { Message(SntlMsgId.InvalidFrequency) }, add(""));
			// 98 values from 400.0 to 409.7 MHz plus the two added above make 100.
			for (int i = 0; i < 98; i++)
				Database.SearchLockouts.FrequenciesList.Add(Settings.Frequency(400 + i / 10M));
			// 511 MHz is valid, so only the limit refuses it and the count stays at 100.
			Assert.Equal(new[] { Message(SntlMsgId.OverLimit_Gll_Frequency) }, add("511"));
			Assert.Equal(100, Database.SearchLockouts.FrequenciesList.Count);

			Button remove = (Button)panel.Controls["removeButton"];
			panel.SetToControl();
			Assert.Equal(new[] { Message(SntlMsgId.ErrorNonSelectedFrequency) }, Answered(DialogResult.OK, remove.PerformClick));
			// Items 0 and 2 are 25.5 and 400.0 MHz, leaving 98 entries with 162.55 first.
			list.SetSelected(0, true);
			list.SetSelected(2, true);
			Answered(DialogResult.OK, remove.PerformClick);
			Assert.Equal(98, list.Items.Count);
			Assert.Equal("162.5500", list.Items[0].ToString());

			Button removeAll = (Button)panel.Controls["removeAllButton"];
			// Cancel shows the question but keeps all 98 entries.
			Assert.Equal(new[] { Message(SntlMsgId.ConfirmAllGll) }, Answered(DialogResult.Cancel, removeAll.PerformClick));
			Assert.Equal(98, Database.SearchLockouts.FrequenciesList.Count);
			Answered(DialogResult.OK, removeAll.PerformClick);
			Assert.Empty(Database.SearchLockouts.FrequenciesList);
			Assert.Empty(list.Items);
			form.Dispose();
		}

		static DataGridView BankGrid(MainForm form)
		{
			TabControl tabs = (TabControl)form.Controls["tabControl"];
			// The bank grid is the first control of the first control on the second tab.
			return (DataGridView)tabs.TabPages[1].Controls[0].Controls[0];
		}
		static void Click(MainForm form, string name)
		{
			((ToolStripMenuItem)form.MainMenuStrip.Items["fileToolStripMenuItem"]).DropDownItems[name].PerformClick();
		}

		[Fact]
		public void NewOpenAndSaveGoThroughTheWindow()
		{
			string path = Path.GetTempFileName();
			Database.Clear();
			MainForm form = new MainForm();
			form.Show();
			BankGrid(form)[0, 0].Value = "146.52";
			Assert.True(form.SaveFile(path));
			// After a save the title carries the file name, and Modified is cleared.
			Assert.Equal("SR30C SS - " + Path.GetFileName(path), form.Text);
			Assert.False(Database.IsModified());

			BankGrid(form)[0, 1].Value = "151.82";
			// An unsaved edit makes New ask once; Cancel keeps the edit.
			Assert.Single(Answered(DialogResult.Cancel, () => Click(form, "newToolStripMenuItem")));
			Assert.Equal(1518200u, Settings.Channel(0, 1).Frequency.Value);
			// No discards the edits, blanks the channels and restores the bare title.
			Answered(DialogResult.No, () => Click(form, "newToolStripMenuItem"));
			Assert.Equal(0u, Settings.Channel(0, 0).Frequency.Value);
			Assert.Equal("", BankGrid(form)[0, 0].Value);
			Assert.Equal("SR30C SS", form.Text);

			// The file holds only what was saved, so slot 1 is empty again.
			form.OpenFile(path);
			Assert.Equal("146.5200", BankGrid(form)[0, 0].Value);
			Assert.Equal(0u, Settings.Channel(0, 1).Frequency.Value);
			BankGrid(form)[0, 2].Value = "162.55";
			// Yes saves before clearing, which is why reopening brings back 162.55 in slot 2.
			Answered(DialogResult.Yes, () => Click(form, "newToolStripMenuItem"));
			Assert.Equal(0u, Settings.Channel(0, 2).Frequency.Value);
			form.OpenFile(path);
			Assert.Equal(1625500u, Settings.Channel(0, 2).Frequency.Value);

			// A missing file shows FailureLoadFile followed by a detail, and the title stays bare.
			Assert.StartsWith(Message(SntlMsgId.FailureLoadFile) + "\n\n",
				Assert.Single(Answered(DialogResult.OK, () => form.OpenFile(path + ".none"))));
			Assert.Equal("SR30C SS", form.Text);
			File.Delete(path);
			form.Dispose();
		}
	}
}
