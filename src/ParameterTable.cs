/*
 * One choice row with the same value in three forms: HPD file text, display text and remote
 * command text.
 */
namespace Calvelin.Scaner.SS
{
	public class ParameterTable
	{
		public ParameterTable(string szHpdb, string szDisp, string szRemote) {
			this.szHpdb = szHpdb;
			this.szDisp = szDisp;
			this.szRemote = szRemote;
		}
		public string szHpdb;
		public string szDisp;
		public string szRemote;
	}
}
