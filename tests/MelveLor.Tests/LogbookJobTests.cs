using System;
using System.IO;
using System.Linq;
using MelveLor.Logbook;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>The logbook: an entry of a configured event, read back from the logbook files.</summary>
	[Collection("Runtime")]
	public class LogbookJobTests
	{
		private readonly RuntimeFixture F;

		public LogbookJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		/// <summary>Reads the logbook back and gives the finished read.</summary>
		private HistoricalLogging ReadBack()
		{
			bool? bSuccess = null;
			var history = F.Run(() =>
			{
				var h = new HistoricalLogging();
				h.AsyncLoggingRequestFinished += (s, e) => bSuccess = e.Success;
				h.GetHistoricalData();
				return h;
			});
			Assert.True(F.WaitFor(() => bSuccess != null));
			Assert.True(bSuccess);
			return history;
		}

		/// <summary>
		/// Reads the logbook back and gives the time stamps of its "Ops"/"Start" entries.
		/// </summary>
		private DateTime[] LoggedStartTimes()
		{
			HistoricalLogging history = ReadBack();
			return F.Run(() => history.Result.Entries.Cast<HistoricalLoggingEntry>()
				.Where(e => e.Category.Name == "Ops" && e.Event.Name == "Start").Select(e => e.TimeStamp).ToArray());
		}

		[Fact]
		public void LoggedEventIsReadBackFromTheLogbook()
		{
			DateTime dtBefore = DateTime.Now.AddSeconds(-1);
			// DateTime.MinValue stands for the current time
			Assert.Equal(LogResult.Succeeded, F.Run(() => LogManager.Log("Ops", "Start", DateTime.MinValue)));

			DateTime[] logged = LoggedStartTimes();
			Assert.Contains(logged, t => t >= dtBefore && t <= DateTime.Now);
		}

		[Fact]
		public void MultiLogStoresEachEntryWithItsGivenTimeStamp()
		{
			DateTime dtGiven = DateTime.Today.AddSeconds(1);
			LogResult[] results = F.Run(() => LogManager.MultiLog(new[] { "Ops" }, new[] { "Start" },
				new[] { dtGiven }, new[] { new LoggingParameter[0] }));
			Assert.Equal(new[] { LogResult.Succeeded }, results);

			DateTime[] logged = LoggedStartTimes();
			// each entry of MultiLog keeps its given time stamp, not the current time
			Assert.Contains(logged, t => Math.Abs((t - dtGiven).TotalMilliseconds) < 1);
		}

		[Fact]
		public void FileOfAReadIsBackedUpThroughTheResult()
		{
			Assert.Equal(LogResult.Succeeded, F.Run(() => LogManager.Log("Ops", "Start", DateTime.MinValue)));
			HistoricalLogging history = ReadBack();

			// a logbook file is backed up through the file list of the read's result
			string strTarget = RulesXml.TempDir();
			Assert.True(F.Run(() => history.Result.Files.Backup(history.Files[0].Name, strTarget, true)));
			Assert.True(F.WaitFor(() => Directory.GetFiles(strTarget).Length > 0));
		}
	}
}
