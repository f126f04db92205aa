/*
 * Tests drive the alarm "Motor" by setting bit 0 of PLC.Status through a DigitalItem, or raise
 * alarms directly through AlarmManager, then check CurrentAlarms events, its sort order and
 * filter, historical reads and the binary ring file. Every access to runtime objects is wrapped in
 * F.Run, and asynchronous results are awaited with F.WaitFor, whose bool is asserted. Each test
 * ends by resetting the bit, acknowledging and disposing what it made. Tests in the "Runtime"
 * collection share one fixture and run one after another, so a Motor alarm left over here would be
 * seen by the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelveLor.Alarm;
using MelveLor.DataAccess;
using MelveLor.Internals.Alarm;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// The alarm "Plant.Motor" on bit 0 of PLC.Status, as the alarm list and the historical alarm
	/// list of the forms see it.
	/// </summary>
	[Collection("Runtime")]
	public class AlarmJobTests
	{
		/// <summary>
		/// Shared fixture handed in by xUnit for the "Runtime" collection.
		/// </summary>
		private readonly RuntimeFixture F;

		public AlarmJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		[Fact]
		public void AlarmFollowsItsBitAndIsAcknowledged()
		{
			// Each event is logged as "kind name state", e.g. "new Motor Active"; the joined log
			// is the assertion message, so a failure shows what did arrive.
			var states = new List<string>();
			CurrentAlarms alarms = null;
			DigitalItem bit = null;
			F.Run(() =>
			{
				alarms = new CurrentAlarms();
				alarms.NewAlarm += (s, e) => states.Add("new " + e.Alarm.Name + " " + e.Alarm.State);
				alarms.ChangeAlarm += (s, e) => states.Add("change " + e.Alarm.Name + " " + e.Alarm.State);
				alarms.ClearAlarm += (s, e) => states.Add("clear " + e.Alarm.Name + " " + e.Alarm.State);
				bit = new DigitalItem { Name = "PLC.Status", BitNumber = 0 };
				bit.Attach();
				bit.State = true;
			});
			Assert.True(F.WaitFor(() => states.Contains("new Motor Active")), string.Join(", ", states));
			AlarmItem motor = F.Run(() => alarms.Alarms.Cast<AlarmItem>().Single(a => a.Name == "Motor"));

			// Dropping the bit does not remove the alarm: it stays listed as Inactive until
			// acknowledged.
			F.Run(() => bit.State = false);
			Assert.True(F.WaitFor(() => states.Contains("change Motor Inactive")), string.Join(", ", states));

			// Acknowledging an Inactive alarm moves it to InactiveAck, which raises ClearAlarm and
			// takes it out of the list.
			F.Run(() => motor.Acknowledge());
			Assert.True(F.WaitFor(() => states.Contains("clear Motor InactiveAck")), string.Join(", ", states));
			Assert.Empty(F.Run(() => alarms.Alarms.Cast<AlarmItem>().ToArray()));
			F.Run(() => { bit.Dispose(); alarms.Dispose(); });
		}

		[Fact]
		public void AlarmHeldUnderTheOldFilterIsClearedWhenTheFilterLeavesItOut()
		{
			// the alarms a client holds: what it is given by new and init, less what it is cleared of
			var held = new List<string>();
			CurrentAlarms alarms = null;
			DigitalItem bit = null;
			F.Run(() =>
			{
				alarms = new CurrentAlarms();
				alarms.NewAlarm += (s, e) => held.Add(e.Alarm.Name);
				alarms.InitAlarm += (s, e) => held.Add(e.Alarm.Name);
				alarms.ClearAlarm += (s, e) => held.Remove(e.Alarm.Name);
				bit = new DigitalItem { Name = "PLC.Status", BitNumber = 0 };
				bit.Attach();
				bit.State = true;
			});
			Assert.True(F.WaitFor(() => held.Contains("Motor")));

			// "Motor" has priority 4: a new filter from priority 5 on, then the filter changed in place
			F.Run(() => alarms.Filter = new AlarmFilter { MinPriority = 5 });
			// Read straight after the setter with no WaitFor: Motor has priority 4, below the
			// minimum of 5, so it must be cleared within the assignment itself.
			string[] afterNewFilter = F.Run(() => held.ToArray());
			// A filter with default bounds lets Motor back in through NewAlarm or InitAlarm.
			F.Run(() => alarms.Filter = new AlarmFilter());
			string[] afterWideFilter = F.Run(() => held.ToArray());
			// Changing a bound on the current filter object must refilter too; MaxPriority 3 shuts
			// out priority 4.
			F.Run(() => alarms.Filter.MaxPriority = 3);
			string[] afterChangedFilter = F.Run(() => held.ToArray());

			// The filter is removed before AcknowledgeAll so the acknowledge reaches Motor and the
			// list can empty.
			F.Run(() => { bit.State = false; alarms.Filter = null; alarms.AcknowledgeAll(); });
			Assert.True(F.WaitFor(() => !alarms.Alarms.Cast<AlarmItem>().Any()));
			F.Run(() => { bit.Dispose(); alarms.Dispose(); });
			Assert.Empty(afterNewFilter);
			Assert.Equal(new[] { "Motor" }, afterWideFilter);
			Assert.Empty(afterChangedFilter);
		}

		[Fact]
		public void AlarmsRaisedAtOneTimeAreListedTheLastRaisedFirst()
		{
			// five alarms of one priority, raised one after the other with one time stamp
			DateTime dt = DateTime.Now;
			CurrentAlarms alarms = null;
			int[] newestFirst = null, firstUpFirst = null;
			F.Run(() =>
			{
				alarms = new CurrentAlarms();
				for (int i = 1; i <= 5; i++)
					AlarmManager.SetAlarm(new AlarmDef((uint)(9000 + i), "Plant", "Alarm", "", 4, "", i), dt);
				// The last argument i of each AlarmDef comes back as Param2. All five alarms share
				// one time and one priority, so only the order they were raised in tells them
				// apart: the default order gives 5,4,3,2,1.
				newestFirst = alarms.Alarms.Cast<AlarmItem>().Select(a => a.Param2).ToArray();
				// FirstUpFaultOnTop is expected to give the same 5,4,3,2,1 order for alarms with
				// equal time stamps.
				alarms.SortMode = AlarmSortModes.FirstUpFaultOnTop;
				firstUpFirst = alarms.Alarms.Cast<AlarmItem>().Select(a => a.Param2).ToArray();
				for (int i = 1; i <= 5; i++)
					AlarmManager.ClearAlarm((uint)(9000 + i));
				alarms.AcknowledgeAll();
			});
			Assert.True(F.WaitFor(() => !alarms.Alarms.Cast<AlarmItem>().Any()));
			F.Run(alarms.Dispose);
			Assert.Equal(new[] { 5, 4, 3, 2, 1 }, newestFirst);
			Assert.Equal(new[] { 5, 4, 3, 2, 1 }, firstUpFirst);
		}

		[Fact]
		public void HistoricalAlarmsHoldTheStatesOfAnAlarm()
		{
			// One second back so this run's Motor record passes the ActivationTime filter below.
			DateTime dtStart = DateTime.Now.AddSeconds(-1);
			CurrentAlarms alarms = null;
			DigitalItem bit = null;
			int nCleared = 0;
			F.Run(() =>
			{
				alarms = new CurrentAlarms();
				alarms.ClearAlarm += (s, e) => nCleared++;
				bit = new DigitalItem { Name = "PLC.Status", BitNumber = 0 };
				bit.Attach();
				bit.State = true;
			});
			Assert.True(F.WaitFor(() => alarms.Alarms.Cast<AlarmItem>().Any(a => a.State == AlarmStates.Active)));
			F.Run(() => { bit.State = false; alarms.AcknowledgeAll(); });
			// History is requested only after the clear has been seen.
			Assert.True(F.WaitFor(() => nCleared == 1));

			bool? bSuccess = null;
			var history = F.Run(() =>
			{
				var h = new HistoricalAlarms();
				// The result comes by event; bSuccess stays null until it fires.
				h.AsyncAlarmRequestFinished += (s, e) => bSuccess = e.Success;
				h.GetHistoricalData();
				return h;
			});
			Assert.True(F.WaitFor(() => bSuccess != null));
			Assert.True(bSuccess);
			AlarmStates[] stored = F.Run(() => history.Alarms
				.Where(a => a.Name == "Motor" && a.ActivationTime >= dtStart)
				.Select(a => a.State).ToArray());
			// The history keeps a record per state of the alarm, so both Active and InactiveAck
			// are found.
			Assert.Contains(AlarmStates.Active, stored);
			Assert.Contains(AlarmStates.InactiveAck, stored);
			F.Run(() => { history.Dispose(); bit.Dispose(); alarms.Dispose(); });
		}

		[Fact]
		public void HistoricalAlarmFileTakesOnlyTheResultItAskedFor()
		{
			bool? bSuccess = null;
			bool bOtherFinished = false;
			HistoricalAlarmFile asking = null, other = null;
			F.Run(() =>
			{
				asking = new HistoricalAlarmFile();
				other = new HistoricalAlarmFile();
				asking.AsyncAlarmRequestFinished += (s, e) => bSuccess = e.Success;
				other.AsyncAlarmRequestFinished += (s, e) => bOtherFinished = true;
				asking.GetHistoricalData();
			});
			// Only the file that called GetHistoricalData may get AsyncAlarmRequestFinished.
			Assert.True(F.WaitFor(() => bSuccess != null));
			// the file that asked for nothing keeps its alarms and hears of no result
			Assert.False(F.Run(() => bOtherFinished));
			F.Run(() => { asking.Dispose(); other.Dispose(); });
		}

		[Fact]
		public void OneSetOfAlarmsIsWalkedAgainAndAgain()
		{
			CurrentAlarms alarms = null;
			DigitalItem bit = null;
			int nCleared = 0;
			F.Run(() =>
			{
				alarms = new CurrentAlarms();
				alarms.ClearAlarm += (s, e) => nCleared++;
				bit = new DigitalItem { Name = "PLC.Status", BitNumber = 0 };
				bit.Attach();
				bit.State = true;
			});
			Assert.True(F.WaitFor(() => alarms.Alarms.Cast<AlarmItem>().Any(a => a.Name == "Motor")));
			int[] counts = F.Run(() =>
			{
				// The same EnumerableAlarms is counted twice; both walks must find the one Motor
				// alarm.
				EnumerableAlarms set = alarms.Alarms;
				return new[] { set.Cast<AlarmItem>().Count(), set.Cast<AlarmItem>().Count() };
			});

			F.Run(() => { bit.State = false; alarms.AcknowledgeAll(); });
			Assert.True(F.WaitFor(() => nCleared == 1));
			F.Run(() => { bit.Dispose(); alarms.Dispose(); });
			Assert.Equal(new[] { 1, 1 }, counts);
		}

		[Fact]
		public void AlarmRingBufferWritesOverItsOldestEntries()
		{
			string file = Path.Combine(RulesXml.TempDir(), "__DATA.CLD");
			var lengths = new List<long>();
			// Eight flushes, each through a new storage object on the same file.
			for (int i = 0; i < 8; i++)
			{
				// one flush each: a ring of two alarms, with its index of three slots
				var storage = new AlarmStorageBinary(2, true);
				// Entry i carries second i, so the entries read back can be told apart by their
				// seconds.
				DateTime dt = new DateTime(2024, 3, 5, 15, 4, i);
				storage.StartWritingEntries(file);
				storage.WriteEntries(new[] { new HistoricalEntry { uiHistoricalID = (uint)i, State = AlarmStates.Active,
					dtInTime = dt, dtAckTime = dt, dtOutTime = dt, strAlarmName = "Motor", strGroupName = "Plant", strClassName = "Alarm",
					strGroupTextID = "", strStateTextID = "", strMsgText = "Motor", strMsgTextSkeleton = "", strParam1 = "" } });
				storage.UpdateInfoHeader(new HistoricalInfoHeader { AlarmCounter = 1, MinTime = dt, MaxTime = dt });
				lengths.Add(new FileInfo(file).Length);
			}
			// read on the runtime, its project loaded: the first HistoricalAlarmItem fixes
			// AlarmManager.AlarmDefs for the whole process, empty if read before the project is up
			var items = F.Run(() => new AlarmStorageBinary(2, true) { Filter = new HistoricalEntryFilter(null) }.ReadEntries(file));
			// From the third flush on the file no longer grows, since later entries overwrite old
			// slots.
			Assert.Equal(lengths[2], lengths[7]);
			Assert.NotNull(items);
			// Only the two newest entries, seconds 6 and 7, survive, listed oldest first.
			Assert.Equal("6 7", string.Join(" ", items.Select(a => a.ActivationTime.Second)));
		}
	}
}
