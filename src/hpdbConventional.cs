/*
 * A bank of conventional channels. Its HPD line holds only the id, name and lockout, and writing
 * the bank also writes all its channels right after that line.
 */
using System.Collections.Generic;
using System.IO;

namespace Calvelin.Scaner.SS
{
	/// <summary>
	/// Conventional type System
	/// </summary>
	public class hpdbConventional : hpdbSystem
	{
		#region Constructor
		public hpdbConventional() : this(null)
		{
		}
		public hpdbConventional(ParamDb_Node parent) : base(parent)
		{
			CommandTag = "Conventional";
			NameTag.Title = "Bank Name";
		}
		#endregion
		#region Parameter

		public List<hpdbCFrequency> ChannelList = new List<hpdbCFrequency>();
		#endregion

		#region HPD access function
		internal override ItemClass[] FileItems {
			get {
				return new ItemClass[] {
					MyId, NameTag, Lockout
				};
			}
		}

		/// <summary>
		/// Write down parameter to HPD file.
		/// </summary>
		/// <param name="hFile"></param>
		public override void WriteFile(StreamWriter hFile) {
			// Channel lines follow their bank line in list order.
			base.WriteFile(hFile);

			foreach(hpdbCFrequency fCh in ChannelList){
				fCh.WriteFile(hFile);
			}
		}
		#endregion


		/// <summary>
		/// Returns false for any name, so this bank type never reports a name clash.
		/// </summary>
		public override bool CheckDuplicationNameTag(string name, bool bExceptMe) {
			return false;
		}
	}
}
