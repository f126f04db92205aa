using System;
using System.Collections.Generic;
using System.ComponentModel;
using MelveLor.Forms;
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
				// The handler reads the language when the event fires, so the test sees the
				// language the forms were told about, not the one before.
				l.LanguageChange += (s, e) => changes.Add(LanguageManager.CurrentLCID);
				return l;
			});
			Assert.Equal(1033, F.Run(() => LanguageManager.CurrentLCID));
			Assert.Equal("Speed", F.Run(() => Localization.GetText("@Main.Speed")));
			try
			{
				F.Run(() => LanguageManager.CurrentLCID = 1031);
				// The forms may hear of the change only after Run returns, so the check waits for
				// the event instead of reading the list at once.
				Assert.True(F.WaitFor(() => changes.Count > 0));
				Assert.Equal(1031, changes[0]);
				Assert.Equal("Deutsch", F.Run(() => LanguageManager.CurrentLanguage.Name));
				Assert.Equal("Drehzahl", F.Run(() => Localization.GetText("@Main.Speed")));
			}
			finally
			{
				// Restoring English in finally keeps the start language for the other tests of the
				// Runtime collection, even when an assert fails.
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
				// A language set inside a plain Run call would be gone by the next call. Setting
				// it from a tick keeps it for the value written in the next tick.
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

		[Fact]
		public void PlaceholderWidthPadsTheNumber()
		{
			var te = new TextEntry { Text = "@1M8.2@|" };
			string text = F.Run(() => LNGStringFormatter.FormatLocalizedText(te, new object[] { 12.5 }, false));
			// "F2" depends on the culture, so the expected digits are formatted on the runtime's
			// thread. Width 8 pads them on the left.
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
					// The timer is disposed before the action, so the action runs only once.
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
