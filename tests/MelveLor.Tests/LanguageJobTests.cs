using System.Collections.Generic;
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
	}
}
