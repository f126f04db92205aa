using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using MelveLor.DataAccess;
using MelveLor.Forms;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.LanguageSwitching;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>The project's languages English (1033, the start language) and Deutsch (1031).</summary>
	[Collection("Runtime")]
	public class LanguageJobTests
	{
		private readonly RuntimeFixture F;

		public LanguageJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		[Fact]
		public void SwitchingTheLanguageChangesTheTextsAndTellsTheForms()
		{
			var changes = new List<int>();
			Localization localization = F.Run(() =>
			{
				var l = new Localization();
				l.LanguageChange += (s, e) => changes.Add(LanguageManager.CurrentLCID);
				return l;
			});
			Assert.Equal(1033, F.Run(() => LanguageManager.CurrentLCID));
			Assert.Equal("Speed", F.Run(() => Localization.GetText("@Main.Speed")));
			try
			{
				F.Run(() => LanguageManager.CurrentLCID = 1031);
				Assert.True(F.WaitFor(() => changes.Count > 0));
				Assert.Equal(1031, changes[0]);
				Assert.Equal("Deutsch", F.Run(() => LanguageManager.CurrentLanguage.Name));
				Assert.Equal("Drehzahl", F.Run(() => Localization.GetText("@Main.Speed")));
			}
			finally
			{
				F.Run(() => LanguageManager.CurrentLCID = 1033);
			}
			Assert.Equal("Speed", F.Run(() => Localization.GetText("@Main.Speed")));
			F.Run(localization.Dispose);
		}

		[Fact]
		public void NewValueShowsInTheNumberFormatOfTheLanguage()
		{
			VarOut output = F.Run(() =>
			{
				var v = new VarOut();
				((ISupportInitialize)v).BeginInit();
				v.VWItem.Name = "PLC.Speed";
				v.VWItem.DecPoint = 2;
				((ISupportInitialize)v).EndInit();
				return v;
			});
			try
			{
				InTheMessageLoop(() => LanguageManager.CurrentLCID = 1031);
				InTheMessageLoop(() => output.VWItem.Value = 99.25);
				Assert.Equal("99,25", F.Run(() => output.Text));
			}
			finally
			{
				InTheMessageLoop(() => LanguageManager.CurrentLCID = 1033);
				F.Run(output.Dispose);
			}
		}

		/// <summary>
		/// A display unit class with a German unit only: at the start (English) it has no unit,
		/// and it takes its German unit when German is chosen.
		/// </summary>
		[Fact]
		public void LanguageUnitWithoutAStartLanguageUnitFollowsTheSwitch()
		{
			DataAccessManager dac = DAC.SysConti;
			UnitClass unit = F.Run(() =>
			{
				new MelveLor.Internals.DataAccess.ProjectReader().ReadUnitClasses(RulesXml.At("<UnitClasses><Display>"
					+ "<UnitClass Name='JobLength' Switch='1033'><Units><Unit SwitchID='1031' UnitText='mm' x2='1' y2='1000' />"
					+ "</Units></UnitClass></Display></UnitClasses>"));
				dac.InitLanguageUnits();
				return dac.GetDisplayUnit("JobLength");
			});
			Assert.Equal(1.0, F.Run(() => unit.Slope));
			try
			{
				F.Run(() => LanguageManager.CurrentLCID = 1031);
				Assert.Equal(1000.0, F.Run(() => unit.Slope));
			}
			finally
			{
				F.Run(() => LanguageManager.CurrentLCID = 1033);
			}
			Assert.Equal(1.0, F.Run(() => unit.Slope));
		}

		/// <summary>
		/// Two items named by a multiplexer switched by PLC.Counter; the one disposed no longer
		/// follows the switch, the other does.
		/// </summary>
		[Fact]
		public void DisposedMultiplexedItemNoLongerFollowsTheSwitch()
		{
			var counter = F.Run(() => new AnalogItem { Name = "PLC.Counter" });
			F.Run(() => { counter.Attach(); counter.Value = 0; });
			Assert.True(F.WaitFor(() => counter.Value == 0));
			// a multiplexer of the test's own, which the items take while it stands in for the
			// project's: the groups of the project's multiplexer stay as they are
			var muxer = new Multiplexer();
			FieldInfo global = typeof(Multiplexer).GetField("m_Muxer", BindingFlags.NonPublic | BindingFlags.Static);
			Item disposed = null, staying = null;
			try
			{
				F.Run(() =>
				{
					muxer.Read(RulesXml.At("<Multiplexers><Multiplexer Name='Follow' SwitchItem='PLC.Counter' DefState='0'>"
						+ "<Items><Item Name='Followed'><States><State Value='0' Item='PLC.Speed' /><State Value='1' Item='PLC.Level' />"
						+ "</States></Item></Items></Multiplexer></Multiplexers>"));
					muxer.Run();
					object project = global.GetValue(null);
					global.SetValue(null, muxer);
					try
					{
						disposed = new Item { Name = "Followed" };
						staying = new Item { Name = "Followed" };
					}
					finally
					{
						global.SetValue(null, project);
					}
				});
				Assert.Equal("PLC.Speed", F.Run(() => disposed.m_item.Name));
				F.Run(() => { disposed.Dispose(); counter.Value = 1; });
				Assert.True(F.WaitFor(() => staying.m_item.Name == "PLC.Level"), "staying: " + F.Run(() => staying.m_item.Name));
				Assert.Equal("PLC.Speed", F.Run(() => disposed.m_item.Name));
			}
			finally
			{
				F.Run(() =>
				{
					if (staying != null) staying.Dispose();
					muxer.Stop();
					counter.Detach();
				});
			}
		}

		[Fact]
		public void PlaceholderWidthPadsTheNumber()
		{
			var te = new TextEntry { Text = "@1M8.2@|" };
			string text = F.Run(() => LNGStringFormatter.FormatLocalizedText(te, new object[] { 12.5 }, false));
			Assert.Equal(F.Run(() => 12.5.ToString("F2")).PadLeft(8) + "|", text);
		}

		/// <summary>
		/// Runs the action in a tick of the runtime's message loop, as a button of a form runs it:
		/// what a call through Run sets on the thread's culture ends with that call.
		/// </summary>
		private void InTheMessageLoop(Action action)
		{
			bool bDone = false;
			F.Run(() =>
			{
				var timer = new System.Windows.Forms.Timer { Interval = 1 };
				timer.Tick += (s, e) =>
				{
					timer.Dispose();
					action();
					bDone = true;
				};
				timer.Start();
			});
			Assert.True(F.WaitFor(() => bDone));
		}
	}
}
