using System;
using System.IO;
using System.Linq;
using System.Threading;
using MelveLor.DataAccess;
using MelveLor.Forms.Trend;
using MelveLor.Internals.Trend;
using MelveLor.Trend;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// The archive "Process" samples PLC.Level every 200 ms, the archive "Band" (without a cache) PLC.Band
	/// with a hysteresis of 5; a trend curve reads the samples back.
	/// </summary>
	[Collection("Runtime")]
	public class TrendJobTests
	{
		private readonly RuntimeFixture F;

		public TrendJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		[Fact]
		public void ArchiveRecordsTheSamplesOfItsItem()
		{
			DateTime dtFrom = DateTime.Now.AddSeconds(-1);
			F.Run(() =>
			{
				var level = new AnalogItem { Name = "PLC.Level" };
				level.Attach();
				level.Value = 7.25;
			});
			var archive = F.Run(() => new Archive("Process"));
			TrendSample[] samples = AskUntilSampled(archive, "Level", dtFrom, 7.25, 5);
			Assert.Contains(samples, t => t.Value == 7.25 && t.Time >= dtFrom && t.Time <= DateTime.Now);
			F.Run(archive.Dispose);
		}

		[Fact]
		public void ArchiveWithoutCacheStoresNoChangeInsideTheHysteresisBand()
		{
			DateTime dtFrom = DateTime.Now.AddSeconds(-1);
			var band = F.Run(() =>
			{
				var item = new AnalogItem { Name = "PLC.Band" };
				item.Attach();
				return item;
			});
			var archive = F.Run(() => new Archive("Band"));
			// writes the value, then asks until it is stored or the time is up
			bool Stored(double value, int seconds)
			{
				F.Run(() => { band.Value = value; });
				return AskUntilSampled(archive, "Band", dtFrom, value, seconds).Any(t => t.Value == value);
			}
			Assert.True(Stored(10, 5));
			Assert.False(Stored(14, 2));
			Assert.True(Stored(30, 5));
			F.Run(archive.Dispose);
		}

		// asks the archive for the trend's samples as a trend curve does, until one has the value or the
		// time is up; gives the last answer
		private TrendSample[] AskUntilSampled(Archive archive, string trend, DateTime dtFrom, double value, int seconds)
		{
			TrendSample[] samples = null;
			RequestedTrendDataHandler handler = (s, e) => { if (e.Trend == trend) samples = e.Data; };
			F.Run(() => { archive.RequestedTrendData += handler; });
			for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
			{
				samples = null;
				Assert.True(F.Run(() => archive.AsyncGetTrendData(trend, dtFrom, DateTime.Now.AddMinutes(1), "")));
				Assert.True(F.WaitFor(() => samples != null));
				if (samples.Any(t => t.Value == value))
					break;
			}
			F.Run(() => { archive.RequestedTrendData -= handler; });
			return samples;
		}

		[Fact]
		public void UnknownHysteresisItemIsLoggedWithItsTrend()
		{
			F.Run(() =>
			{
				var trend = new CTrendDefinition(RulesXml.At("<Trend Name='Pressure' TrendItm='PLC.Level' Hysteresis='PLC.Humidity' />"), 1);
				trend.ArchiveDef = CTrendSystem.GlobalInstance.FindArchive("Process");
				trend.Connect(null, 0);
				trend.Disconnect();
			});
			Assert.Contains(File.ReadAllLines(SysLogFile.LogFileName), line => line.Contains("PLC.Humidity") && line.Contains("Pressure"));
		}

		[Fact]
		public void LogarithmicCurveScaleWithAStepBelowOneDecadeShowsItsValues()
		{
			// a chart's curve on 1..1000 on a logarithmic scale whose step is 1
			double top = F.Run(() =>
			{
				var curve = new TrendCurve { Trend = "Level" };
				curve.SetMinMaxValue(1, 1000);
				curve.Scale.Logarithm.Enabled = true;
				curve.Scale.MajorAlignment = 1;
				using (var chart = new TrendChart())
				{
					((System.ComponentModel.ISupportInitialize)chart).BeginInit();
					chart.Size = new System.Drawing.Size(640, 400);
					chart.Curves.Add(curve);
					((System.ComponentModel.ISupportInitialize)chart).EndInit();
					return curve.Scale.MaxValue;
				}
			});
			Assert.Equal(1000.0, top);
		}
	}
}
