/*
 * Main window that keeps the static Database and its editor tabs in step. BuildTabs makes a grid
 * panel for the bank list, one for each bank, one for service search and one for custom search,
 * then adds a lockout panel; the grid panels are kept in Panels. Before a save, a write to the
 * scanner or the save question, GetFormControl pulls each grid's edits back into Database. After
 * New, Open or Read, the tabs are rebuilt from it. FileName tracks the file last opened or saved
 * and is shown in the title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Main window: the file and scanner menus, and a tab per editor of the database.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Null while the data has no file, so Save asks for a path first.
		/// </summary>
		private string FileName = null;
		/// <summary>
		/// The grid panels that GetFormControl visits; the lockout panel shown last is not among
		/// them.
		/// </summary>
		private List<GuiGridPanelBase> Panels = new List<GuiGridPanelBase>();

		public MainForm()
		{
			InitializeComponent();
			portToolStripComboBox.Items.AddRange(SerialPort.GetPortNames());
			BuildTabs();
		}

		#region Tabs
		/// <summary>
		/// Shows the nodes that Database holds now, after New, Open and Read.
		/// </summary>
		private void BuildTabs()
		{
			Panels.Clear();
			ChannelDb channels = Database.ChannelDatabase;
			AddTab("Banks", new GuiGridPanel<ChannelDb, hpdbSystem>(channels, channels.SystemList, 10, false));
			for (int i = 0; i < channels.SystemList.Count; i++)
			{
				// The cast expects every system in the list to be a conventional bank; any other
				// kind throws InvalidCastException here.
				hpdbConventional bank = (hpdbConventional)channels.SystemList[i];
				AddTab("Bank " + (i + 1).ToString(), new GuiGridPanel<hpdbConventional, hpdbCFrequency>(bank, bank.ChannelList, 50, true));
			}
			AddTab("Service Search", new GuiGridPanel<DbServiceSearch, ss_ServiceBank>(Database.ServiceSearch, Database.ServiceSearch.BankList, 10, false));
			AddTab("Custom Search", new GuiGridPanel<BC125AT_SS.DbCustomSearch, cs_CustomBank>(Database.CustomSearch, Database.CustomSearch.BankList, 10, false));
			// Index Panels.Count is the tab right after the last grid tab; this panel is not added
			// to Panels and gets no SetToControl call here.
			ShowInTab(Panels.Count, "Search Lockouts", new SearchLockoutPanel(Database.SearchLockouts));
			ShowFileName();
		}
		private void AddTab(string title, GuiGridPanelBase panel)
		{
			// The tab index equals the panel's place in Panels, so tab i shows Panels[i].
			ShowInTab(Panels.Count, title, panel);
			panel.SetToControl();
			Panels.Add(panel);
		}
		/// <summary>
		/// The tabs stay and get new editors, so the tab shown stays too.
		/// </summary>
		private void ShowInTab(int index, string title, Control panel)
		{
			// A tab is added only when index is one past the last tab, so callers must fill tabs
			// in order from 0.
			if (tabControl.TabPages.Count == index)
				tabControl.TabPages.Add(new TabPage(title));
			TabPage page = tabControl.TabPages[index];
			// Disposing a control removes it from page.Controls, which is what ends this loop; the
			// old editor is freed before the new one goes in.
			while (page.Controls.Count > 0)
				page.Controls[0].Dispose();
			page.Controls.Add(panel);
		}
		/// <summary>
		/// Takes every grid's edits back into the database.
		/// </summary>
		private void GetFormControl()
		{
			foreach (GuiGridPanelBase panel in Panels)
			{
				// EndEdit comes first so a cell still being edited is committed before its value
				// is read back.
				panel.EndEdit();
				panel.GetFormControl();
			}
		}
		#endregion

		#region File
		private void ShowFileName()
		{
			this.Text = "SR30C SS" + (FileName == null ? "" : " - " + Path.GetFileName(FileName));
		}
		/// <summary>
		/// Asks to save changes. Returns false when the user cancels or the save fails.
		/// </summary>
		private bool ConfirmSave()
		{
			// Edits are pulled back first, so Database holds the latest grid values before the
			// question and any save.
			GetFormControl();
			// Yes saves and returns whether that worked, Cancel stops the caller, and any other
			// answer goes on without saving.
			switch (SentinelMessage.ShowSaveConfirmDialog(FileName))
			{
				case DialogResult.Yes:
					return Save();
				case DialogResult.Cancel:
					return false;
				default:
					return true;
			}
		}
		private bool Save()
		{
			// Without a file name this acts as Save As; cancelling the dialog returns false, which
			// also stops New, Open or closing.
			if (FileName == null)
			{
				if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
					return false;
				return SaveFile(saveFileDialog.FileName);
			}
			return SaveFile(FileName);
		}
		internal bool SaveFile(string path)
		{
			GetFormControl();
			try
			{
				Database.Save(path);
				// FileName changes only after Database.Save returns, so a failed save keeps the
				// old name and title.
				FileName = path;
				ShowFileName();
				return true;
			}
			catch (Exception e)
			{
				SentinelMessage.Show(SntlMsgId.FailureSaveFile, e.Message);
				return false;
			}
		}
		internal void OpenFile(string path)
		{
			try
			{
				Database.Load(path);
				FileName = path;
			}
			catch (Exception e)
			{
				// A failed load forgets the file name so a later Save asks for a path; BuildTabs
				// still runs and shows whatever Database now holds.
				FileName = null;
				SentinelMessage.Show(SntlMsgId.FailureLoadFile, e.Message);
			}
			BuildTabs();
		}

		private void newToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!ConfirmSave())
				return;
			Database.Clear();
			FileName = null;
			BuildTabs();
		}
		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The && skips the open dialog when ConfirmSave returns false, so the current data
			// stays.
			if (ConfirmSave() && openFileDialog.ShowDialog(this) == DialogResult.OK)
				OpenFile(openFileDialog.FileName);
		}
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Save();
		}
		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				SaveFile(saveFileDialog.FileName);
		}
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The window stays open when the user cancels the save question or the save fails.
			if (!ConfirmSave())
				e.Cancel = true;
		}
		#endregion

		#region Scanner
		private void detectPortToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SearchSerialPortForm search = new SearchSerialPortForm(SerialPort.GetPortNames());
			search.ShowDialog(this);
			// A null PortName means no port was picked, and the port already typed stays.
			if (search.PortName != null)
				portToolStripComboBox.Text = search.PortName;
		}
		private void readToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(portToolStripComboBox.Text))
			{
				SentinelMessage.Show(SntlMsgId.RemoteNotSelectedCom);
				return;
			}
			AccessHomePatrolForm read = new AccessHomePatrolForm(false, portToolStripComboBox.Text);
			read.ShowDialog(this);
			// A read replaces the database even when it fails partway.
			BuildTabs();
			if (read.IsInitializeRequest())
				Database.SetModified();
		}
		private void writeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(portToolStripComboBox.Text))
			{
				SentinelMessage.Show(SntlMsgId.RemoteNotSelectedCom);
				return;
			}
			if (SentinelMessage.Show(SntlMsgId.ConfirmRestoreSetting, SntlMsgLevel.Confirm) != DialogResult.OK)
				return;
			// Grid edits are pulled back after the confirmation and before the write, so the
			// scanner gets what the grids show.
			GetFormControl();
			new AccessHomePatrolForm(true, portToolStripComboBox.Text).ShowDialog(this);
		}
		#endregion

		#region Layout
		private MenuStrip menuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem scannerToolStripMenuItem;
		private ToolStripComboBox portToolStripComboBox;
		private ToolStripMenuItem detectPortToolStripMenuItem;
		private ToolStripMenuItem readToolStripMenuItem;
		private ToolStripMenuItem writeToolStripMenuItem;
		private TabControl tabControl;
		private OpenFileDialog openFileDialog;
		private SaveFileDialog saveFileDialog;

		private void InitializeComponent()
		{
			this.menuStrip = new MenuStrip();
			this.fileToolStripMenuItem = new ToolStripMenuItem();
			this.newToolStripMenuItem = new ToolStripMenuItem();
			this.openToolStripMenuItem = new ToolStripMenuItem();
			this.saveToolStripMenuItem = new ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new ToolStripMenuItem();
			this.exitToolStripMenuItem = new ToolStripMenuItem();
			this.scannerToolStripMenuItem = new ToolStripMenuItem();
			this.portToolStripComboBox = new ToolStripComboBox();
			this.detectPortToolStripMenuItem = new ToolStripMenuItem();
			this.readToolStripMenuItem = new ToolStripMenuItem();
			this.writeToolStripMenuItem = new ToolStripMenuItem();
			this.tabControl = new TabControl();
			this.openFileDialog = new OpenFileDialog();
			this.saveFileDialog = new SaveFileDialog();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.scannerToolStripMenuItem,
				this.portToolStripComboBox});
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.TabIndex = 0;
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.newToolStripMenuItem,
				this.openToolStripMenuItem,
				this.saveToolStripMenuItem,
				this.saveAsToolStripMenuItem,
				new ToolStripSeparator(),
				this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Text = "&File";
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
			this.newToolStripMenuItem.Text = "&New";
			this.newToolStripMenuItem.Click += new EventHandler(this.newToolStripMenuItem_Click);
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
			this.openToolStripMenuItem.Text = "&Open...";
			this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Text = "Save &As...";
			this.saveAsToolStripMenuItem.Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// scannerToolStripMenuItem
			// 
			this.scannerToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.detectPortToolStripMenuItem,
				new ToolStripSeparator(),
				this.readToolStripMenuItem,
				this.writeToolStripMenuItem});
			this.scannerToolStripMenuItem.Name = "scannerToolStripMenuItem";
			this.scannerToolStripMenuItem.Text = "&Scanner";
			this.portToolStripComboBox.DropDownStyle = ComboBoxStyle.DropDown;
			this.portToolStripComboBox.Name = "portToolStripComboBox";
			this.portToolStripComboBox.Size = new System.Drawing.Size(200, 23);
			this.detectPortToolStripMenuItem.Name = "detectPortToolStripMenuItem";
			this.detectPortToolStripMenuItem.Text = "&Detect Port";
			this.detectPortToolStripMenuItem.Click += new EventHandler(this.detectPortToolStripMenuItem_Click);
			this.readToolStripMenuItem.Name = "readToolStripMenuItem";
			this.readToolStripMenuItem.Text = "&Read from Scanner";
			this.readToolStripMenuItem.Click += new EventHandler(this.readToolStripMenuItem_Click);
			this.writeToolStripMenuItem.Name = "writeToolStripMenuItem";
			this.writeToolStripMenuItem.Text = "&Write to Scanner";
			this.writeToolStripMenuItem.Click += new EventHandler(this.writeToolStripMenuItem_Click);
			// 
			// tabControl
			// 
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabControl.TabIndex = 1;
			// 
			// openFileDialog, saveFileDialog
			// 
			this.openFileDialog.Filter = "SS data file (*.ss)|*.ss|All files (*.*)|*.*";
			this.saveFileDialog.Filter = "SS data file (*.ss)|*.ss|All files (*.*)|*.*";
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.menuStrip);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MainMenuStrip = this.menuStrip;
			this.Name = "MainForm";
			this.Text = "SR30C SS";
			this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
