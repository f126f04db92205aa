using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MelveLor.DataAccess;
using MelveLor.Forms.Internals;
using MelveLor.Internals.DataAccess;
using MelveLor.Services;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// Items of the Sim channel and of the OPC channel DA as the controls use them. Each "...Mirror"
	/// item of the project has the address of another item and is written by nobody, so what is
	/// written through the one can come back through the other's Change event from the driver or
	/// the OPC server only.
	/// </summary>
	[Collection("Runtime")]
	public class DataAccessJobTests
	{
		private readonly RuntimeFixture F;

		public DataAccessJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		/// <summary>Attaches an item that hands on each value it gets.</summary>
		private void WatchDriver(string name, Action<object> onValue)
		{
			F.Run(() =>
			{
				var item = new Item { Name = name };
				item.Change += (s, e) => onValue(e.Value);
				item.Attach();
			});
		}

		[Fact]
		public void AnalogItemWriteComesBackFromTheDriver()
		{
			object fromDriver = null;
			WatchDriver("PLC.SpeedMirror", v => fromDriver = v);
			var speed = F.Run(() => new AnalogItem { Name = "PLC.Speed" });
			F.Run(() => { speed.Attach(); speed.Value = 42.5; });
			Assert.True(F.WaitFor(() => Equals(42.5f, fromDriver)), "from the driver: " + fromDriver);
			Assert.Equal(42.5, F.Run(() => speed.Value));
		}

		[Fact]
		public void DigitalItemsSetSingleBitsOfTheWord()
		{
			object fromDriver = null;
			WatchDriver("PLC.FlagsMirror", v => fromDriver = v);
			var bit0 = F.Run(() => new DigitalItem { Name = "PLC.Flags", BitNumber = 0 });
			var bit3 = F.Run(() => new DigitalItem { Name = "PLC.Flags", BitNumber = 3 });
			F.Run(() => { bit0.Attach(); bit3.Attach(); bit3.State = true; });
			Assert.True(F.WaitFor(() => Equals((ushort)8, fromDriver)), "from the driver: " + fromDriver);
			F.Run(() => bit0.State = true);
			Assert.True(F.WaitFor(() => Equals((ushort)9, fromDriver)), "from the driver: " + fromDriver);
			F.Run(() => bit3.State = false);
			Assert.True(F.WaitFor(() => Equals((ushort)1, fromDriver)), "from the driver: " + fromDriver);
			Assert.True(F.Run(() => bit0.State && !bit3.State && bit3.Value == 1));
		}

		/// <summary>
		/// The Sim driver writes no single members of a structure, so a member's write sends its
		/// whole structure; two threads that write one member each both get through.
		/// </summary>
		[Fact]
		public void WritersOfTwoMembersOfOneStructureBothGetThrough()
		{
			DataItem[] members = F.Run(() =>
			{
				var motor = new DataItem();
				using (var reader = RulesXml.At("<Item Name='Motor' Type='Struct' Struct='Motor' Group='StructJob' />"))
					motor.ReadItemAttributes(reader, DAC.SysConti.GetItem("PLC.Speed").Channel);
				using (var reader = RulesXml.At("<Struct Name='Motor'><Member Name='Speed' Type='VT_I4' OrderNum='1' /><Member Name='Torque' Type='VT_I4' OrderNum='2' /></Struct>"))
					motor.CreateItemStructure(new StructDef(reader), 0, 0);
				// the flat member list, as the channel builds it when it hands its items to the driver
				motor.CreateInitItem(null, true);
				return motor.Members;
			});
			var start = new Barrier(members.Length);
			Task[] writers = Array.ConvertAll(members, member => Task.Run(() =>
			{
				start.SignalAndWait();
				for (int i = 1; i <= 20000; i++)
					member.WriteItemValue(null, i, null, ChangeSources.Application, ItemSource.Application);
			}));
			Assert.True(Task.WaitAll(writers, 20000), "the writers hang");
			Assert.Equal(new object[] { 20000, 20000 }, Array.ConvertAll(members, m => m.Value));
		}

		/// <summary>Two clients of the kernel (as trends are) share one connection of an item.</summary>
		[Fact]
		public void SharedItemKeepsTellingTheClientThatStays()
		{
			object toStaying = null;
			object staying = new object(), leaving = new object();
			CValueItemSink sink = CValueItemSink.GlobalInstance;
			F.Run(() =>
			{
				ItemAssignment assignment;
				sink.AddConnection("PLC.SpeedMirror", staying, (s, e) => toStaying = e.NewValue, ItemSource.Trend, out assignment);
				sink.AddConnection("PLC.SpeedMirror", leaving, null, ItemSource.Trend, out assignment);
				sink.ReleaseConnection("PLC.SpeedMirror", leaving);
			});
			var speed = F.Run(() => new AnalogItem { Name = "PLC.Speed" });
			F.Run(() => { speed.Attach(); speed.Value = 17.5; });
			Assert.True(F.WaitFor(() => Equals(17.5f, toStaying)), "to the client that stays: " + toStaying);
			F.Run(() => { sink.ReleaseConnection("PLC.SpeedMirror", staying); speed.Detach(); });
		}

		/// <summary>
		/// Two multiplexers, the second switched by an output of the first: a Counter without a
		/// state leaves that output without an item, and the second takes its default state.
		/// </summary>
		[Fact]
		public void MultiplexerWhoseSwitchLosesItsItemTakesItsDefaultState()
		{
			var values = F.Run(() => new[] { new AnalogItem { Name = "PLC.Counter" }, new AnalogItem { Name = "PLC.Setpoint" },
				new AnalogItem { Name = "PLC.Speed" }, new AnalogItem { Name = "PLC.Level" } });
			F.Run(() =>
			{
				foreach (AnalogItem item in values) item.Attach();
				values[0].Value = 0; values[1].Value = 1; values[2].Value = 1.5; values[3].Value = 2.5;
			});
			Assert.True(F.WaitFor(() => values[0].Value == 0 && values[1].Value == 1 && values[2].Value == 1.5 && values[3].Value == 2.5));
			Multiplexer muxer = Multiplexer.GlobalInstance;
			AnalogItem shown = null;
			try
			{
				F.Run(() =>
				{
					muxer.Read(RulesXml.At("<Multiplexers>"
						+ "<Multiplexer Name='First' SwitchItem='PLC.Counter'><Items><Item Name='Selector'><States>"
						+ "<State Value='0' Item='PLC.Setpoint' /></States></Item></Items></Multiplexer>"
						+ "<Multiplexer Name='Second' SwitchItem='Selector' DefState='0'><Items><Item Name='Shown'><States>"
						+ "<State Value='0' Item='PLC.Speed' /><State Value='1' Item='PLC.Level' /></States></Item></Items></Multiplexer>"
						+ "</Multiplexers>"));
					muxer.Run();
					shown = new AnalogItem { Name = "Shown" };
					shown.Attach();
				});
				Assert.True(F.WaitFor(() => shown.Value == 2.5), "Shown: " + F.Run(() => shown.Value));
				F.Run(() => values[0].Value = 5);
				Assert.True(F.WaitFor(() => shown.Value == 1.5), "Shown: " + F.Run(() => shown.Value));
			}
			finally
			{
				F.Run(() =>
				{
					if (shown != null) shown.Detach();
					muxer.Stop();
					foreach (AnalogItem item in values) item.Detach();
				});
			}
		}

		/// <summary>DA shares its group with the OPC UA channel UA, which creates it on its own server.</summary>
		[Fact]
		public void OPCItemWriteComesBackFromTheServer()
		{
			object fromServer = null;
			WatchDriver("DA.LevelMirror", v => fromServer = v);
			var level = F.Run(() => new AnalogItem { Name = "DA.Level" });
			F.Run(() => { level.Attach(); level.Value = 7.5; });
			Assert.True(F.WaitFor(() => Equals(7.5f, fromServer)), "from the server: " + fromServer);
		}

		/// <summary>The key listener of the native library posts Ctrl+F3 and F3 to the notification window.</summary>
		[Fact]
		public void KeyMessagesReachTheKeyService()
		{
			var keys = new List<string>();
			var ctrlF3 = F.Run(() => new KeyService { KeyCode = 0x272 });
			ctrlF3.KeyDown += (s, e) => keys.Add("down " + (int)e.KeyData);
			ctrlF3.KeyUp += (s, e) => keys.Add("up " + (int)e.KeyData);
			IntPtr window = F.Run(() => DAC.SysConti.MsgWindow.Handle);
			WinAPI.PostMessage(window, CallbackWindow.WM_KEYPRESS, 1, 0x72);
			WinAPI.PostMessage(window, CallbackWindow.WM_KEYPRESS, 1, 0x272);
			WinAPI.PostMessage(window, CallbackWindow.WM_KEYPRESS, 0, 0x272);
			Assert.True(F.WaitFor(() => keys.Count == 2), string.Join(", ", keys));
			Assert.Equal(new[] { "down 626", "up 626" }, keys);
			F.Run(() => ctrlF3.Dispose());
		}

		[Fact]
		public void TextItemCarriesAString()
		{
			object fromDriver = null;
			WatchDriver("PLC.MessageMirror", v => fromDriver = v);
			var message = F.Run(() => new Item { Name = "PLC.Message" });
			F.Run(() => { message.Attach(); message.Value = "Pump 2 ready"; });
			Assert.True(F.WaitFor(() => Equals("Pump 2 ready", fromDriver)), "from the driver: " + fromDriver);
		}
	}
}
