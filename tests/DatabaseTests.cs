/*
 * Checks that Database saves and loads through a temporary file: a full round trip of the values
 * Settings.Fill sets, a load that skips bad lines and keeps the good ones, and a throw for a
 * missing file.
 */
using System;
using System.IO;
using Calvelin.Scaner.SS;
using Xunit;

// The tests share Database and the display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calvelin.Scaner.SS.Tests
{
	public class DatabaseTests
	{
		[Fact]
		public void SaveThenOpenKeepsEverySetting()
		{
			string path = Path.GetTempFileName();
			Settings.Fill();
			Assert.True(Database.IsModified());

			Database.Save(path);
			Assert.False(Database.IsModified());
			// The 18 lockouts Fill adds end up on two AvoidFreqs lines.
			Assert.Equal(2, Array.FindAll(File.ReadAllLines(path), l => l.StartsWith("AvoidFreqs\t")).Length);

			Database.Load(path);
			Settings.AssertFilled();
			File.Delete(path);
		}

		[Fact]
		public void OpenSkipsBadLinesAndReadsTheRest()
		{
			string path = Path.GetTempFileName();
			// Bank 11 and channels 501 and 0 are out of range, "C-Freq\t7" is too short, and the
			// AvoidFreqs line holds an entry above the bands, one that is not a number and one
			// just under 25 MHz.
			File.WriteAllLines(path, new string[] {
				"Conventional\t11\tBank X\tOn",
				"Conventional\t2\tBank 2\tOn",
				"C-Freq\t501\t\t146.5200",
				"C-Freq\t0\t\t146.5200",
				"C-Freq\t7",
				"C-Freq\t52\t\t151.8200\t\t\tOn\t0\tOn",
				"Unknown\t1\t2\t3",
				"Misc\t\t\tOn",
				"AvoidFreqs\t\t162.5500\t600.0000\tabc\t24.9999\t406.0000",
			});
			Database.Load(path);
			File.Delete(path);

			// With 50 channels a bank, channel 52 is the second slot of the second bank.
			hpdbCFrequency ch = Settings.Channel(1, 1);
			Assert.Equal("151.8200", ch.Frequency.ToFileString());
			Assert.True(ch.Lockout.Value && ch.PriChannel.Value);
			Assert.Equal("0100000000", Database.ChannelDatabase.BankLockoutArray.ToRmtString());
			Assert.Equal(0u, Settings.Channel(9, 49).Frequency.Value);
			Assert.Equal(0u, Settings.Channel(0, 6).Frequency.Value);
			Assert.True(Database.GlobalOption.KeyLock.Value);
			Assert.Equal(0, Database.GlobalOption.Volume.Value);
			Assert.Equal(new uint[] { 1625500, 4060000 },
				Database.SearchLockouts.FrequenciesList.ConvertAll(f => f.Value).ToArray());
		}

		[Fact]
		public void OpenOfAMissingFileThrows()
		{
			Assert.Throws<ApplicationException>(() => Database.Load(Path.Combine(Path.GetTempPath(), "no-such-dir", "none.ss")));
		}
	}
}
