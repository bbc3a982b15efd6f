/*
 * Search delay and direction settings. The file tag, the target command and both field lists are
 * all set in the constructor, so the base class handles reading and writing with no overrides
 * here.
 */
using System.Collections.Generic;

namespace Calvelin.Scaner.SS
{
	public class DbSearchOption : ParamDb_Node
	{
		public DelayItem			Delay;
		public DirectionItem        Direction;

		public DbSearchOption(ParamDb_Node parent) : base(parent) 
		{
			Sdbn_Level = SDBN_LEVEL.Root;
			Delay = new DelayItem(this);
			Direction = new DirectionItem(this);
			CommandTag = "GeneralSearch";
			// Reserved middle field; the target command uses the same three-field layout.
			FileItems = new ItemClass[]{
				Delay, Reserve, Direction 
			};
			SioCommand = "SCO";
			SioItems = new ItemClass[]{
				Delay, Reserve, Direction 
			};
		}

		public override List<string> GetFileItemTags() {
			List<string> list = new List<string>();

			list.Add(CommandTag);

			return list;
		}


	}
}
