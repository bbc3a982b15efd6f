/*
 * Drives a GuiGridPanel for the first conventional bank on a shown form. Cell edits reach the
 * channels only through GetFormControl, while the context menu selects, copies, pastes and clears.
 * Dialogs answers the message boxes and records their texts. Each test starts from Settings.Fill
 * with the modified flags cleared.
 */
using System.Windows.Forms;
using Calvelin.Scaner.SS;
using Xunit;

namespace Calvelin.Scaner.SS.Tests
{
	public class GridTests
	{
		hpdbConventional bank;
		DataGridView grid;

		/// <summary>
		/// A bank's panel, built as the program builds it, in a window on the screen.
		/// </summary>
		GuiGridPanel<hpdbConventional, hpdbCFrequency> Panel(bool bClear = true)
		{
			Settings.Fill();
			// Cleared so that later IsModified checks see only what the test itself changed.
			Database.ClearModified();
			bank = (hpdbConventional)Database.ChannelDatabase.SystemList[0];
			GuiGridPanel<hpdbConventional, hpdbCFrequency> panel =
				new GuiGridPanel<hpdbConventional, hpdbCFrequency>(bank, bank.ChannelList, 50, bClear);
			Form form = new Form();
			form.Controls.Add(panel);
			form.Show();
			panel.SetToControl();
			// The grid is the panel's first child control.
			grid = (DataGridView)panel.Controls[0];
			return panel;
		}

		void Click(string name)
		{
			grid.ContextMenuStrip.Items[name].PerformClick();
		}

		void Select(int row)
		{
			grid.ClearSelection();
			// The current cell sets the row that paste starts from.
			grid.CurrentCell = grid[0, row];
		}

		[Fact]
		public void ShowsTheChannelsAndTakesValidEditsBack()
		{
			GuiGridPanel<hpdbConventional, hpdbCFrequency> panel = Panel();
			Assert.Equal(50, grid.Rows.Count);
			Assert.Equal("CH001", grid.Rows[0].HeaderCell.Value);
			Assert.Equal("CH050", grid.Rows[49].HeaderCell.Value);
			Assert.Equal(new[] { "Frequency", "Lockout", "Delay", "Priority" },
				new[] { grid.Columns[0].HeaderText, grid.Columns[1].HeaderText, grid.Columns[2].HeaderText, grid.Columns[3].HeaderText });
			Assert.Equal("146.5200", grid[0, 0].Value);
			Assert.Equal(true, grid[1, 0].Value);

			grid[0, 1].Value = "162.55";
			grid[1, 1].Value = true;
			using (Dialogs dialogs = new Dialogs())
			{
				// Valid cell text is taken back into the channels without any message.
				panel.GetFormControl();
				Assert.Empty(dialogs.Texts);
			}
			Assert.Equal(1625500u, bank.ChannelList[1].Frequency.Value);
			Assert.True(bank.ChannelList[1].Lockout.Value);
			Assert.Equal(true, grid[1, 1].Value);
			Assert.True(Database.IsModified());

			Database.ClearModified();
			// 600 MHz lies outside every band, so taking the cell back shows one message, restores
			// the cell text and leaves the channel and Modified unchanged.
			grid[0, 0].Value = "600";
			using (Dialogs dialogs = new Dialogs())
			{
				panel.GetFormControl();
				Assert.StartsWith(SentinelMessage.GetMessage(SntlMsgId.InvalidFrequency), Assert.Single(dialogs.Texts));
			}
			Assert.Equal(1465200u, bank.ChannelList[0].Frequency.Value);
			Assert.Equal("146.5200", grid[0, 0].Value);
			Assert.False(Database.IsModified());
		}

		[Fact]
		public void SelectAllThenCopyGivesTabSeparatedRows()
		{
			Panel();
			Click("selectAllToolStripMenuItem");
			// 50 rows times 4 columns gives 200 cells.
			Assert.Equal(200, grid.SelectedCells.Count);
			Click("copyToolStripMenuItem");
			string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			Assert.Equal(50, lines.Length);
			// Copy writes each cell's display text, so lockout shows "On", delay "-" and priority
			// "Off".
			Assert.Equal("146.5200\tOn\t-\tOff", lines[0]);

			// What Copy gave pastes back: the second row takes the first row's values, and an edit
			// typed in another row is kept.
			Select(1);
			// An edit typed in row 5 before the paste must still be in the channel afterwards.
			grid[0, 5].Value = "162.55";
			Clipboard.SetText(lines[0]);
			Click("pasteToolStripMenuItem");
			Assert.Equal(1625500u, bank.ChannelList[5].Frequency.Value);
			Assert.Equal("162.5500", grid[0, 5].Value);
			Assert.Equal("146.5200", bank.ChannelList[1].Frequency.ToString());
			Assert.True(bank.ChannelList[1].Lockout.Value);
		}

		[Fact]
		public void PasteFillsTheRowsBelowAndKeepsToTheLimit()
		{
			Panel();
			hpdbCFrequency first = bank.ChannelList[0];
			Select(47);
			// Four lines pasted from row 47 fill rows 47, 48 and 49; the fourth line would need a
			// 51st row, so OverLimit is shown and no row is added. "True" is taken for the On/Off
			// columns.
			Clipboard.SetText("151.82\tTrue\tOn\tTrue\r\n154.57\r\n155.00\r\n156.80\r\n");
			using (Dialogs dialogs = new Dialogs())
			{
				Click("pasteToolStripMenuItem");
				Assert.StartsWith(SentinelMessage.GetMessage(SntlMsgId.OverLimit), Assert.Single(dialogs.Texts));
			}
			Assert.Equal(50, grid.Rows.Count);
			Assert.Equal(50, bank.ChannelList.Count);
			Assert.Same(first, bank.ChannelList[0]);
			Assert.Equal("CH050", bank.ChannelList[49].RowHeader(49));
			Assert.Equal(1518200u, bank.ChannelList[47].Frequency.Value);
			Assert.True(bank.ChannelList[47].Lockout.Value && bank.ChannelList[47].PriChannel.Value);
			Assert.Equal(1545700u, bank.ChannelList[48].Frequency.Value);
			Assert.Equal("155.0000", grid[0, 49].Value);

			Select(3);
			// Text outside the bands fails the paste as a whole, and channel 3 keeps its zero
			// frequency.
			Clipboard.SetText("600.0000");
			using (Dialogs dialogs = new Dialogs())
			{
				Click("pasteToolStripMenuItem");
				Assert.Equal(SentinelMessage.GetMessage(SntlMsgId.FailurePaste) + "\n\n" + SentinelMessage.GetMessage(SntlMsgId.ErrorPasteFormat),
					Assert.Single(dialogs.Texts));
			}
			Assert.Equal(0u, bank.ChannelList[3].Frequency.Value);
		}

		[Fact]
		public void ClearChannelAsksThenBlanksTheSelectedChannels()
		{
			Panel();
			Select(0);
			grid[0, 1].Selected = true;
			// A No answer leaves the channel as it was.
			using (Dialogs dialogs = new Dialogs { Answer = DialogResult.No })
				Click("CleanToolStripMenuItem");
			Assert.Equal(1465200u, bank.ChannelList[0].Frequency.Value);

			Select(0);
			// After Yes, a cleared channel gets its defaults again: frequency 0, lockout off,
			// delay On, and its id and header stay.
			using (Dialogs dialogs = new Dialogs { Answer = DialogResult.Yes })
			{
				Click("CleanToolStripMenuItem");
				Assert.Single(dialogs.Texts);
			}
			hpdbCFrequency ch = bank.ChannelList[0];
			Assert.Equal(0u, ch.Frequency.Value);
			Assert.False(ch.Lockout.Value);
			Assert.Equal("On", ch.Delay.ToString());
			Assert.Equal("CH001", grid.Rows[0].HeaderCell.Value);
			Assert.Equal(1, ch.MyId.Value);
			Assert.True(Database.IsModified());

			// Built without bClear, the Clean item is disabled.
			Panel(false);
			Assert.False(grid.ContextMenuStrip.Items["CleanToolStripMenuItem"].Enabled);
		}
	}
}
