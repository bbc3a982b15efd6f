/*
 * Checks item rules without a window: the band edges of FrequencyLib, the text forms of
 * FrequencyItem, Remove and Sort of the lockout list, and how a ListItem matches text from the
 * grid. Frequencies are held as MHz times 10000, so 1465200 is 146.52 MHz.
 */
using Calvelin.Scaner.SS;
using Xunit;

namespace Calvelin.Scaner.SS.Tests
{
	public class ItemRuleTests
	{
		/// <summary>
		/// The valid bands run 25 to 54, 108 to 174 and 400 to 512 MHz; each row tests one unit
		/// beyond or on an edge.
		/// </summary>
		[Theory]
		[InlineData(250000u, true), InlineData(249999u, false), InlineData(540000u, true), InlineData(540001u, false)]
		[InlineData(1079999u, false), InlineData(1080000u, true), InlineData(1740000u, true), InlineData(1740001u, false)]
		[InlineData(3999999u, false), InlineData(4000000u, true), InlineData(5120000u, true), InlineData(5120001u, false)]
		public void FrequencyLibKeepsTheBandEdges(uint freq, bool valid)
		{
			Assert.Equal(valid, FrequencyLib.IsValidated(freq, false));
		}

		[Fact]
		public void FrequencyLibPassesZeroOnlyWhenAllowed()
		{
			Assert.True(FrequencyLib.IsValidated(0, true));
			Assert.False(FrequencyLib.IsValidated(0, false));
		}

		[Fact]
		public void FrequencyItemTextFormsBothWays()
		{
			DbSearchOption root = new DbSearchOption(null);
			// With the second argument true, an empty text is a valid zero; without it,
			// FromGui("") fails.
			FrequencyItem fq = new FrequencyItem(root, true);
			fq.FromFile("146.52");
			Assert.Equal(1465200u, fq.Value);
			Assert.Equal("146.5200", fq.ToFileString());
			// The scanner form is eight digits with leading zeros.
			Assert.Equal("01465200", fq.ToRmtString());
			fq.FromRmt("04625625");
			Assert.Equal("462.5625", fq.ToGuiString());
			// Text that is not a number sets the value to 0, which writes an empty field and
			// counts as inactive.
			fq.FromFile("abc");
			Assert.Equal(0u, fq.Value);
			Assert.Equal("", fq.ToFileString());
			Assert.False(fq.IsActive());

			// Failed inputs leave both the value and Modified unchanged.
			Assert.False(fq.FromGui("600"));
			Assert.False(fq.FromGui("1x"));
			Assert.False(root.Modified);
			Assert.True(fq.FromGui("25.0001"));
			Assert.Equal(250001u, fq.Value);
			Assert.True(root.Modified);
			Assert.True(fq.FromGui(""));
			Assert.False(new FrequencyItem(root).FromGui(""));
		}

		[Fact]
		public void LockoutListRemovesEveryDuplicateAndSortsByFrequency()
		{
			DbSearchLockoutList list = new DbSearchLockoutList(null);
			foreach (decimal mhz in new decimal[] { 146.52M, 25.5M, 462.5M, 146.52M, 108M })
			{
				FrequencyItem fq = new FrequencyItem(list);
				// For example, 25.5 MHz becomes 255000.
				fq.Value = (uint)(mhz * 10000);
				list.FrequenciesList.Add(fq);
			}
			// Both 146.52 entries go, not just the first.
			list.Remove(1465200);
			list.Sort();
			Assert.Equal(new uint[] { 255000, 1080000, 4625000 }, list.FrequenciesList.ConvertAll(f => f.Value).ToArray());
		}

		class StepItem : ListItem
		{
			public StepItem(ParamDb_Node owner) : base(owner)
			{
				// For Auto the third text is what the scanner gets, and for 12.5 the first is the
				// file text.
				table = new ParameterTable[] {
					new ParameterTable("5", "5", "0"),
					new ParameterTable("12.5", "12.5", "1"),
					new ParameterTable("Auto", "Auto", "2") };
				DefaultIndex = 0;
			}
		}

		[Fact]
		public void ListItemFromGuiTakesTextOrNumber()
		{
			DbSearchOption root = new DbSearchOption(null);
			StepItem step = new StepItem(root);
			Assert.True(step.FromGui("Auto"));
			Assert.Equal("2", step.ToRmtString());
			Assert.True(root.Modified);
			// "12.50" matches 12.5 as a number, while "7" is not in the table and "auto" fails on
			// case, so the value stays 12.5.
			Assert.True(step.FromGui("12.50"));
			Assert.Equal("12.5", step.ToFileString());
			Assert.False(step.FromGui("7"));
			Assert.False(step.FromGui("auto"));
			Assert.Equal("12.5", step.ToGuiString());
		}
	}
}
