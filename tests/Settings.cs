/*
 * Fill clears Database and sets a value other than the default in each root node, and AssertFilled
 * checks those values and some neighbours that must stay default. Tests call Fill, save or write,
 * reload or read back, and then AssertFilled. Channel picks a channel by bank index and slot
 * index.
 */
using Calvelin.Scaner.SS;
using Xunit;

namespace Calvelin.Scaner.SS.Tests
{
	/// <summary>
	/// Sets a value other than the default in every root node of Database, and checks them.
	/// </summary>
	static class Settings
	{
		public static hpdbCFrequency Channel(int bank, int slot)
		{
			return ((hpdbConventional)Database.ChannelDatabase.SystemList[bank]).ChannelList[slot];
		}

		public static void Fill()
		{
			Database.Clear();
			// FromGui validates the text and sets Modified, so a test can expect IsModified right
			// after Fill.
			Channel(0, 0).Frequency.FromGui("146.52");
			Channel(0, 0).Lockout.Value = true;
			Channel(0, 0).Delay.FromGui("-");
			Channel(2, 4).Frequency.FromGui("462.5625");
			Channel(2, 4).PriChannel.Value = true;
			// Locking bank 1 gives the bank lockout string "0100000000".
			Database.ChannelDatabase.SystemList[1].Lockout.Value = true;

			DbGlobalOption g = Database.GlobalOption;
			g.KeyLock.Value = true;
			g.Volume.FromGui("7");
			g.Squelch.FromGui("3");
			g.Dimmer.FromGui("Low");
			g.PriorityScan.FromGui("DND");
			g.BandPlan.FromGui("Canada");

			DbCloseCall cc = Database.CloseCall;
			cc.ccMode.FromGui("DND");
			cc.ccAlertTone.Value = true;
			cc.ccAlertLight.Value = true;
			// Turning off bands 1 and 3 of five leaves "10100".
			cc.ccBands.bands[1].Value = false;
			cc.ccBands.bands[3].Value = false;

			Database.GeneralSearch.Delay.FromGui("-");
			Database.GeneralSearch.Direction.FromGui("Down");
			Database.ServiceSearch.BankList[4].Delay.FromGui("-");
			Database.ServiceSearch.BankList[4].Direction.FromGui("Down");

			// Only the last custom range gets 25 to 54 MHz; range 8 must stay at zero.
			cs_CustomBank custom = Database.CustomSearch.BankList[9];
			custom.Lower.FromGui("25");
			custom.Upper.FromGui("54");
			custom.Delay.FromGui("-");
			custom.Direction.FromGui("Down");

			// 18 lockouts from 400 to 417 MHz, added in order so that AssertFilled can check them
			// by index.
			for (int i = 0; i < 18; i++)
				Database.SearchLockouts.FrequenciesList.Add(Frequency(400 + i));
		}

		public static FrequencyItem Frequency(decimal mhz)
		{
			FrequencyItem fq = new FrequencyItem(Database.SearchLockouts);
			// For example, 400 MHz becomes 4000000.
			fq.Value = (uint)(mhz * 10000);
			return fq;
		}

		public static void AssertFilled()
		{
			Assert.Equal(1465200u, Channel(0, 0).Frequency.Value);
			Assert.True(Channel(0, 0).Lockout.Value);
			Assert.Equal("-", Channel(0, 0).Delay.ToString());
			Assert.Equal(4625625u, Channel(2, 4).Frequency.Value);
			Assert.True(Channel(2, 4).PriChannel.Value);
			// The slot's other items must keep their defaults: lockout off and delay On.
			Assert.False(Channel(2, 4).Lockout.Value);
			Assert.Equal("On", Channel(2, 4).Delay.ToString());
			Assert.Equal(0u, Channel(1, 0).Frequency.Value);
			Assert.Equal("0100000000", Database.ChannelDatabase.BankLockoutArray.ToRmtString());

			DbGlobalOption g = Database.GlobalOption;
			Assert.True(g.KeyLock.Value);
			Assert.Equal(7, g.Volume.Value);
			Assert.Equal(3, g.Squelch.Value);
			Assert.Equal("Low", g.Dimmer.ToString());
			Assert.Equal("DND", g.PriorityScan.ToString());
			Assert.Equal("Canada", g.BandPlan.ToString());

			DbCloseCall cc = Database.CloseCall;
			Assert.Equal("DND", cc.ccMode.ToString());
			Assert.True(cc.ccAlertTone.Value);
			Assert.True(cc.ccAlertLight.Value);
			Assert.Equal("10100", cc.ccBands.ToRmtString());

			Assert.Equal("-", Database.GeneralSearch.Delay.ToString());
			Assert.Equal("Down", Database.GeneralSearch.Direction.ToString());
			Assert.Equal("Down", Database.ServiceSearch.BankList[4].Direction.ToString());
			Assert.Equal("-", Database.ServiceSearch.BankList[4].Delay.ToString());
			// Service bank 3 was not set, so it keeps the default Up.
			Assert.Equal("Up", Database.ServiceSearch.BankList[3].Direction.ToString());

			cs_CustomBank custom = Database.CustomSearch.BankList[9];
			Assert.Equal("25.0000", custom.Lower.ToString());
			Assert.Equal("54.0000", custom.Upper.ToString());
			Assert.Equal("-", custom.Delay.ToString());
			Assert.Equal("Down", custom.Direction.ToString());
			Assert.Equal(0u, Database.CustomSearch.BankList[8].Lower.Value);

			// The count catches duplicates, and the loop catches any change of order.
			Assert.Equal(18, Database.SearchLockouts.FrequenciesList.Count);
			for (int i = 0; i < 18; i++)
				Assert.Equal((uint)(400 + i) * 10000, Database.SearchLockouts.FrequenciesList[i].Value);
		}
	}
}
