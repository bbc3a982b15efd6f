/*
 * Base node of the settings tree: each node knows its parent and its level, and holds three item
 * arrays that describe its fields for the file, the editor and the serial link. ReadFile and
 * WriteFile map a node to one tab-separated line headed by CommandTag. WriteToTarget and
 * ReceiveFromTarget map it to one comma-separated command headed by SioCommand. The modified flag
 * lives only on the nearest Root ancestor, so marking any node marks its whole tree. The base
 * constructor leaves CommandTag empty, SioCommand unset and the file and editor arrays null, so a
 * usable node must set them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace Calvelin.Scaner.SS
{
	public class ParamDb_Node
	{
		private ParamDb_Node parent;
		public virtual ParamDb_Node Parent { get { return parent; } set { parent = value; } }
		/// <summary>
		/// The walk starts at this node, so a Root node returns itself. It returns null when no
		/// node on the chain is at Root level. ParentSystem and ParentDepartment search the same
		/// way for their own levels.
		/// </summary>
		public ParamDb_Node ParentRoot
		{
			get
			{
				ParamDb_Node tmp = this;
				while (tmp != null)
				{
					if (tmp.Sdbn_Level == SDBN_LEVEL.Root)
						return tmp;
					tmp = tmp.parent;
				}
				return null;
			}
		}
		public ParamDb_Node ParentSystem
		{
			get
			{
				ParamDb_Node tmp = this;
				while (tmp != null)
				{
					if (tmp.Sdbn_Level == SDBN_LEVEL.System)
						return tmp;
					tmp = tmp.parent;
				}
				return null;
			}
		}
		public ParamDb_Node ParentDepartment
		{
			get
			{
				ParamDb_Node tmp = this;
				while (tmp != null)
				{
					if (tmp.Sdbn_Level == SDBN_LEVEL.Department)
						return tmp;
					tmp = tmp.parent;
				}
				return null;
			}
		}

		/// <summary>
		/// Reads and writes the Root ancestor's bModified. If the node has no Root ancestor,
		/// ParentRoot is null and this throws NullReferenceException.
		/// </summary>
		public bool Modified
		{
			get
			{
				return ParentRoot.bModified;
			}
			set 
			{
				ParentRoot.bModified = value;
			}
		}

		private string szTitle;
		public virtual string Title { get { return szTitle; } set { szTitle = value; } }

		/// objects in Item
		internal IdItem MyId;
		internal AlphaTagItem NameTag;
		internal LockoutItem Lockout;
		internal ReserveItem Reserve;


		internal SDBN_LEVEL Sdbn_Level;

		protected string CommandTag;
		protected string SioCommand;

		protected ItemClass[] mFileItems;
		protected ItemClass[] mGuiItems;
		protected ItemClass[] mSioItems;

		internal virtual ItemClass[] FileItems { get { return mFileItems; } set { mFileItems = value; } }
		internal virtual ItemClass[] GuiItems { get { return mGuiItems; } set { mGuiItems = value; } }
		internal virtual ItemClass[] SioItems { get { return mSioItems; } set { mSioItems = value; } }
		internal virtual ItemClass[] EditorItems { get { return GuiItems; } }

		public bool bModified;
		//--------------------------------
		//	constructor
		//--------------------------------
		public ParamDb_Node() : this(null)
		{
		}
		public ParamDb_Node(ParamDb_Node Parent)
		{
			// The id item is given the parent rather than this node, unlike the three items below.
			this.MyId = new IdItem(Parent);
			this.NameTag = new AlphaTagItem(this);
			this.Lockout = new LockoutItem(this);
			this.Reserve = new ReserveItem(this);

			this.parent = Parent;

			this.FileItems = null;
			this.GuiItems = null;

			this.CommandTag = "";
			// The default level is Channel, so ParentRoot finds a Root only if some node on the
			// chain has its level changed after construction.
			this.Sdbn_Level = SDBN_LEVEL.Channel;
			bModified = false;
			szTitle = "";
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public void ReadFile(string CmdTag, string[] Parameter)
		{
			if (CmdTag == CommandTag)		///### Tagの存在を確認済みなので、不要のように思われます
			{
				// Field 0 of Parameter is the tag, so item i reads field i + 1. With three items
				// and a line holding the tag and two values, items 0 and 1 are set and item 2
				// keeps its old value.
				for (int i = 0; i < FileItems.Length; i++)
				{
					if (i < Parameter.Length - 1)
						FileItems[i].FromFile(Parameter[1 + i]);
				}
			}
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public void WriteFile(System.IO.StreamWriter hFile)
		{
			// A node with no file items writes no line at all, so Load has nothing to route back
			// to it.
			if(FileItems != null)		/// for Config
            {
				StringBuilder sb = new StringBuilder(CommandTag);
				foreach (ItemClass item in FileItems)
					sb.Append("\t" + item.ToFileString());

				hFile.WriteLine(sb.ToString());
			}
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public List<string> GetFileItemTags()
		{
			return null;
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public string GetCommandTag()
		{
			return CommandTag;
		}

		//-------------------------------
		//	override
		//-------------------------------
		public override string ToString()
		{
			return NameTag.ToString();
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public bool IsLockout()
		{
			return Lockout.Value;
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
		{
			StringBuilder sb = new StringBuilder(SioCommand);
			foreach (ItemClass item in SioItems)
				sb.Append("," + item.ToRmtString());

			// Items follow SioCommand, joined with commas; for example, command C with item
			// strings a and b sends "C,a,b".
			rmt.Command(sb.ToString(), true);
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
		{
			ReceiveFromTarget(rmt, SioCommand, SioItems);
		}

		//-------------------------------
		//
		//-------------------------------
		virtual public void ReceiveFromTarget(Remote rmt, string cmd, ItemClass[] Items)
		{
			List<string> Response = new List<string>();
			rmt.Command(cmd, Response, false);
			// Response element 0 is skipped and item i takes element i + 1. As in ReadFile, a
			// short reply leaves the trailing items unchanged.
			for (int i = 0; i < Items.Length; i++)
			{
				if(i < Response.Count - 1)
					Items[i].FromRmt(Response[1 + i]);
			}
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public string RowHeader(int row)
		{
			// Row headers are 1-based: row 0 shows "1".
			return (row + 1).ToString();
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public int RowHeadersWidth { get { return 88; } }

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public string CreateDefaultName<T>(List<T> ExistNames)
		{
			int n;
			string s;
			string my_name = Title;
			string[] my_words = my_name.Split(' ');
			int my_length = my_words.Length;

			// Collects the numeric suffixes of existing names made of Title plus exactly one more
			// word. For Title "System" and names "System 0003", "System 0010" and "System Rx", the
			// list gets 3 and 10.
			List<int> alist = new List<int>();
			foreach (T org in ExistNames)
			{
				s = org.ToString();
				if (!string.IsNullOrEmpty(s))
				{
					my_words = s.Split(' ');
					int length = my_words.Length;
					if (length == my_length + 1 && s.IndexOf(my_name) == 0 && Int32.TryParse(my_words[length - 1], out n))		// 後ろの方が数値か ... "System Rx 0208"
						alist.Add(n);
				}
			}
			alist.Sort((a, b) => a.CompareTo(b));

			// The new number is one past the largest suffix, padded to four digits. The example
			// above yields "System 0011", and with no matches the result is "System 0001".
			n = 0;
			if (alist.Count > 0)
				n = alist[alist.Count - 1];     /// Max is a last one

			n++;
			s = Title + " " + n.ToString("0000");
			return s;
		}

		//-------------------------------
		//	virtual
		//-------------------------------
		virtual public bool CheckDuplicationNameTag(string name, bool bExceptMe)
		{
			// Base nodes report no duplicate for any name.
			return false;
		}

	}
}
