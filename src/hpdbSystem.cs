/*
 * Base bank node that sets the grid title, the system level, a name tag whose duplicates count as
 * errors, and a BankStatusItem lockout that is the only grid column.
 */
namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Base class for all System types
	/// </summary>
	public class hpdbSystem : ParamDb_Node
	{
		#region Constructor
		public hpdbSystem() : this(null)
		{
		}
		public hpdbSystem(ParamDb_Node parent) : base(parent)
		{
			Title = "Bank";
			Sdbn_Level = SDBN_LEVEL.System;
			NameTag.Title = "Bank Name";
			NameTag.DuplicationLevel = DuplicateAlert.Error;
			Lockout = new BankStatusItem(this);
		}
		#endregion
		#region Window property
		internal override ItemClass[] GuiItems
		{
			get
			{
				return new ItemClass[] {
					Lockout
				};
			}
		}
		#endregion
	}
	
}
