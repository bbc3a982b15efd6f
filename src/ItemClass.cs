using System;
using System.Collections.Generic;

namespace Calvelin.Scaner.SS
{
	#region ParamItem
	/// <summary>
	/// Base class of all parameter item
	/// </summary>
	public abstract class ItemClass
	{
		#region Coordination type
		public  ParamDb_Node	owner;
		public  ItemType		ItemType;
		public	DuplicateAlert	DuplicationLevel		{ get; set; }
		public  bool 			DuplicateIgnoreCase		{ get; set; }
		#endregion

		#region Constructor
		public ItemClass(ParamDb_Node owner){
			this.owner = owner;
			DuplicationLevel = DuplicateAlert.NoProblem;
			DuplicateIgnoreCase = false;
		}
		#endregion

		#region Type access
		public abstract string ToFileString();
		public abstract void FromFile(string sz);
		public abstract bool FromGui(string a);
		public abstract string ToRmtString();
		public abstract void FromRmt(string a);

		public abstract bool IsValidated(string data);
		#region External access
		#region GUI access
		protected string TitleName = "";
		public virtual string ToGuiString(){
			return ToString();
		}
		#endregion
		#region Caption
		/// <summary>
		/// Getting label to use for column header, setting label with control to link.
		/// </summary>
		public virtual string Title{
			get { return TitleName; }
			set { TitleName = value; }
		}
		#endregion
		#region Data source
		private int defaultIndex;
		protected ParameterTable[] table;
		protected virtual int DefaultIndex {
			get { return defaultIndex; }
			set { defaultIndex = value; }
		}
		public virtual int GetWidth() {
			return 0;
		}

		/// <summary>
		/// Getting list of selectable datas which accepted by the item, null if no restriction.
		/// </summary>
		/// <returns></returns>
		public virtual List<string> GetGuiChoices(){
			return null;
		}
		#endregion
		#region Active / Disabled
		public virtual bool IsActive()
		{
			return true;
		}
		#endregion
		#region Control property
		public virtual int MaxLength {
			get{
				// A zero editorMaxLength means no editor limit was set, so the item width is used
				// instead.
				if (editorMaxLength == 0) {
					return GetWidth();
				} else {
					return editorMaxLength;
				}
			}
		}
		protected string editorTitleName;

		public virtual string GetEditorTitle()
		{
			// A null editorTitleName falls back to the column title.
			if (editorTitleName == null){
				return TitleName;
			} else {
				return editorTitleName;
			}
		}
		protected int editorMaxLength;

		public virtual void SetEditorTitle(string sz)
		{
			if (editorTitleName != sz){
				editorTitleName = sz;
			}
		}
		public bool RefreshEditorRequest { get; set; }
		#endregion
		#endregion
		#endregion

		#region Equatable
		public virtual	int Compare(ItemClass y)
		{
			return Compare(this, y);
		}
		#region Support functions
		/// <summary>
		/// A null y sorts before x. Inactive items sort first, and active items compare by their
		/// display text.
		/// </summary>
		public static int Compare(ItemClass x, ItemClass y)
		{
			if (y == null) {
				return 1;
			}
			bool xAct = x.IsActive();
			bool yAct = y.IsActive();
			if (!xAct && !yAct){
				return 0;
			}
			if (!xAct){
				return -1;
			}
			if (!yAct){
				return 1;
			}
			
			return string.Compare(x.ToString(), y.ToString());
		}
		#endregion
		#endregion
	}
	#endregion
}
