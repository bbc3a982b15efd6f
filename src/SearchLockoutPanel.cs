/*
 * Edits a search lockout list in place: the constructor builds the controls and fills the list box
 * from that list, and each button changes the list, sets Modified and calls SetToControl to
 * redraw. Add checks the text, then refuses a duplicate value, then refuses a 101st entry, and
 * sorts after adding.
 */
using System;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Editor of the search lockout frequencies: a list with a frequency box and Add, Remove and
	/// Remove All.
	/// </summary>
	public class SearchLockoutPanel : UserControl
	{
		/// <summary>
		/// The list passed in is the one edited, so the caller's data changes as the buttons are
		/// used.
		/// </summary>
		DbSearchLockoutList Lockouts;
		ListBox frequencyListBox;
		TextBox frequencyTextBox;
		Button addButton;
		Button removeButton;
		Button removeAllButton;

		public SearchLockoutPanel(DbSearchLockoutList Lockouts)
		{
			InitializeComponent();
			this.Lockouts = Lockouts;
			SetToControl();
		}
		/// <summary>
		/// Rebuilds the box from scratch; the items are the FrequencyItem objects, so the box shows
		/// their ToString and Remove reads their Value.
		/// </summary>
		public void SetToControl()
		{
			frequencyListBox.Items.Clear();
			foreach (FrequencyItem fq in Lockouts.FrequenciesList)
			{
				frequencyListBox.Items.Add(fq);
			}
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			FrequencyItem fq = new FrequencyItem(Lockouts);
			if (!fq.IsValidated(frequencyTextBox.Text))
			{
				SentinelMessage.Show(SntlMsgId.InvalidFrequency);
				return;
			}
			fq.FromFile(frequencyTextBox.Text);
			// The check compares parsed values, so "162.5500" is a duplicate of an entry added as
			// "162.55".
			if (Lockouts.FrequenciesList.Exists(x => x.Value == fq.Value))
			{
				SentinelMessage.Show(SntlMsgId.Duplicated_GlobalAvoids);
				return;
			}
			if (Lockouts.FrequenciesList.Count >= 100)
			{
				SentinelMessage.Show(SntlMsgId.OverLimit_Gll_Frequency);
				return;
			}
			Lockouts.FrequenciesList.Add(fq);
			Lockouts.Sort();
			Lockouts.Modified = true;
			SetToControl();
		}
		private void removeButton_Click(object sender, EventArgs e)
		{
			if (frequencyListBox.SelectedItems.Count == 0)
			{
				SentinelMessage.Show(SntlMsgId.ErrorNonSelectedFrequency);
				return;
			}
			// The box is not redrawn until after the loop, so its selection stays intact while
			// entries are removed; Remove drops every entry with that value.
			foreach (FrequencyItem fq in frequencyListBox.SelectedItems)
			{
				Lockouts.Remove(fq.Value);
			}
			Lockouts.Modified = true;
			SetToControl();
		}
		private void removeAllButton_Click(object sender, EventArgs e)
		{
			// Only OK clears; any other answer leaves the list and Modified as they were.
			if (SentinelMessage.Show(SntlMsgId.ConfirmAllGll, SntlMsgLevel.Confirm) != DialogResult.OK)
			{
				return;
			}
			Lockouts.FrequenciesList.Clear();
			Lockouts.Modified = true;
			SetToControl();
		}

		private void InitializeComponent()
		{
			this.frequencyListBox = new ListBox();
			this.frequencyTextBox = new TextBox();
			this.addButton = new Button();
			this.removeButton = new Button();
			this.removeAllButton = new Button();
			this.SuspendLayout();
			// 
			// frequencyListBox
			// 
			this.frequencyListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.frequencyListBox.Location = new System.Drawing.Point(8, 8);
			this.frequencyListBox.Name = "frequencyListBox";
			this.frequencyListBox.SelectionMode = SelectionMode.MultiExtended;
			this.frequencyListBox.Size = new System.Drawing.Size(160, 330);
			this.frequencyListBox.TabIndex = 0;
			// 
			// frequencyTextBox
			// 
			this.frequencyTextBox.Location = new System.Drawing.Point(180, 8);
			this.frequencyTextBox.MaxLength = 9;
			this.frequencyTextBox.Name = "frequencyTextBox";
			this.frequencyTextBox.Size = new System.Drawing.Size(110, 22);
			this.frequencyTextBox.TabIndex = 1;
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(180, 40);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(110, 26);
			this.addButton.TabIndex = 2;
			this.addButton.Text = "&Add";
			this.addButton.Click += new EventHandler(this.addButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Location = new System.Drawing.Point(180, 72);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(110, 26);
			this.removeButton.TabIndex = 3;
			this.removeButton.Text = "&Remove";
			this.removeButton.Click += new EventHandler(this.removeButton_Click);
			// 
			// removeAllButton
			// 
			this.removeAllButton.Location = new System.Drawing.Point(180, 104);
			this.removeAllButton.Name = "removeAllButton";
			this.removeAllButton.Size = new System.Drawing.Size(110, 26);
			this.removeAllButton.TabIndex = 4;
			this.removeAllButton.Text = "Remove A&ll";
			this.removeAllButton.Click += new EventHandler(this.removeAllButton_Click);
			// 
			// SearchLockoutPanel
			// 
			this.Controls.Add(this.frequencyListBox);
			this.Controls.Add(this.frequencyTextBox);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.removeAllButton);
			this.Dock = DockStyle.Fill;
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "SearchLockoutPanel";
			this.Size = new System.Drawing.Size(331, 349);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
