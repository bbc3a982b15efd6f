/*
 * A Windows Forms panel that shows one parent node's list of child parameter nodes in a
 * DataGridView, with a right-click menu for select all, copy, paste and clear. The constructor
 * wraps the grid, parent and list in a GuiGridView, which does the data work: SetToControl and
 * GetFormControl pass straight through to it. Paste gives the clipboard text to GuiGridView and
 * then trims any rows beyond MaxSubItems. Errors in menu actions are caught and shown through
 * SentinelMessage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class GuiGridPanel<TParent, TChildren> : GuiGridPanelBase
        where TParent : ParamDb_Node, new()
        where TChildren : ParamDb_Node, new()
    {
        DataGridView dataGrid;
        TParent ParentNode   = null;
        ContextMenuStrip contextMenu;
        System.ComponentModel.IContainer components;
        ToolStripMenuItem selectAllToolStripMenuItem;
        ToolStripMenuItem copyToolStripMenuItem;
        ToolStripMenuItem pasteToolStripMenuItem;
        List<TChildren> Items   = null;
        int MaxSubItems         = 0;
        ToolStripMenuItem CleanToolStripMenuItem;
        GuiGridView<TParent, TChildren> guiDataGrid;

        public GuiGridPanel(TParent Parent, List<TChildren> items, int MaxSubItems, bool bEnableCleanChannelMenu)
        {
            // This must run first, because dataGrid and contextMenu are created here; the
            // GuiGridView constructor and the menu loop below would otherwise get null.
            InitializeComponent();
            this.ParentNode = Parent;
            this.Items = items;
            this.MaxSubItems = MaxSubItems;
            guiDataGrid = new GuiGridView<TParent, TChildren>(this.dataGrid, null, this.ParentNode, this.Items, false);
            // The clear item is found by its Name string, so renaming it in InitializeComponent
            // would leave it enabled whatever the flag says.
            for ( int i = 0; i < contextMenu.Items.Count; i++ )
            {
                if (contextMenu.Items[i].Name == "CleanToolStripMenuItem")
                {
                    contextMenu.Items[i].Enabled = bEnableCleanChannelMenu;
                }
            }

        }
        public override void SetToControl()
        {
            guiDataGrid.SetToControl();
        }
        public override void GetFormControl()
        {
            guiDataGrid.GetFormControl();
        }
        public override void EndEdit()
        {
            dataGrid.EndEdit();
        }
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            guiDataGrid.SelectAll();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
         {
             try
             {
                 // Committing the cell being edited makes its current value part of the clipboard
                 // content; with no cell selected the content is null and the copy is reported as
                 // a failure.
                 dataGrid.EndEdit();
                 if (dataGrid.GetClipboardContent() == null)
                {
                    throw new ApplicationException(SentinelMessage.GetMessage(SntlMsgId.ErrorNonSelectedCell));
                 }
                 Clipboard.SetDataObject(dataGrid.GetClipboardContent());
             }
             catch (Exception exception)
             {
                SentinelMessage.Show(SntlMsgId.FailureCopy, exception.Message);
             }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                guiDataGrid.Paste(Clipboard.GetText());
            }
            catch (Exception exception)
            {
                SentinelMessage.Show(SntlMsgId.FailurePaste, exception.Message);
            }
            // This runs even when the paste itself failed, so rows added by a partial paste are
            // still trimmed.
            try
            {
                if (dataGrid.Rows.Count > MaxSubItems)
                {
                    TChildren child = new TChildren();
                    // A new TChildren is built only to read its Title for the message.
                    string strLimitDisp = "( Max " + child.Title + " are " + MaxSubItems.ToString() + ". )";
                    SentinelMessage.Show(SntlMsgId.OverLimit, strLimitDisp);
                    // Rows are deleted from the end, so the indices still to be deleted stay
                    // valid; with 12 rows and MaxSubItems 10, indices 11 and then 10 are deleted,
                    // leaving 10.
                    for ( int i = dataGrid.Rows.Count; i > MaxSubItems ; i-- )
                    {
                        guiDataGrid.Delete(i - 1);
                    }
                }
            }
            catch (Exception exception)
            {
                SentinelMessage.Show(SntlMsgId.FailurePaste, exception.Message);
            }
       }
       /// <summary>
       /// Handler for the "Clear Channel" menu item.
       /// </summary>
       private void clearToolStripMenuItem_Click(object sender, EventArgs e)
       {
            try
            {
                guiDataGrid.Clear();
            }
            catch (Exception exception)
            {
                SentinelMessage.Show(SntlMsgId.FailureOperation, exception.Message);
            }
       }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGrid = new DataGridView();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.CleanToolStripMenuItem = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.ContextMenuStrip = this.contextMenu;
            this.dataGrid.Dock = DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowTemplate.Height = 21;
            this.dataGrid.Size = new System.Drawing.Size(331, 349);
            this.dataGrid.TabIndex = 2;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
                this.selectAllToolStripMenuItem,
                this.copyToolStripMenuItem,
                this.pasteToolStripMenuItem,
                this.CleanToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(178, 92);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.A;
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.V;
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // CleanToolStripMenuItem
            // 
            this.CleanToolStripMenuItem.Name = "CleanToolStripMenuItem";
            this.CleanToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.CleanToolStripMenuItem.Text = "Clear Channel";
            this.CleanToolStripMenuItem.Click += new EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // GuiGridPanel
            // 
            this.Controls.Add(this.dataGrid);
            this.Dock = DockStyle.Fill;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Grid_Panel";
            this.Size = new System.Drawing.Size(331, 349);
            this.TabIndex = 1;
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
