/*
 * Checks rules of the trend archives, recipes and user management without a running project,
 * building definitions from XML snippets through RulesXml.At. It reads or sets their private
 * fields by reflection through Field and SetField. Storage objects come from
 * FormatterServices.GetUninitializedObject, so no constructor runs and only the fields a rule
 * reads are filled in. The password tests share one policy set built by Policies, and each check
 * fills a PasswordCompliance passed by ref with one result per rule.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using MelveLor.DataAccess;
using MelveLor.Internals.Recipe;
using MelveLor.Internals.Trend;
using MelveLor.Internals.UserManagement;
using MelveLor.Trend;
using MelveLor.UserManagement;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// Rules of the trend archives (when a new file starts and how it is named, the limits of a
	/// recorded value, the sample states), the password policies and the groups of a right.
	/// </summary>
	[Collection(RulesCollection.Name)]
	public class TrendRecipeUserRulesTests
	{
		[Theory]
		[InlineData("1", "$Day", (int)PageEvents.ByDay, "")]
		[InlineData("1", "", (int)PageEvents.ByEvent, "")]
		[InlineData("1", "$Foo", (int)PageEvents.Never, "")]
		[InlineData("1", "Plc.NewFile", (int)PageEvents.ByTrigger, "Plc.NewFile")]
		[InlineData("0", "$Day", (int)PageEvents.Never, "")]
		public void NewFileSettingGivesThePageEvent(string type, string newFile, int expected, string trigger)
		{
			// An archive of type "0" is expected to get Never even with "$Day", an unknown "$"
			// name also gives Never, an empty NewFile gives ByEvent, and any other text is taken
			// as the trigger item's name.
			var archive = new CArchiveDefinition(RulesXml.At("<Archive Name='RulesPages' Type='" + type + "' NewFile='" + newFile + "' />"));
			Assert.Equal((PageEvents)expected, (PageEvents)Field(archive, "m_PageEvent"));
			// The trigger field stays null where no trigger is set, so ?? maps it to "" to compare
			// with the empty expectation.
			Assert.Equal(trigger, (string)Field(archive, "m_strPageTrigger") ?? "");
		}

		[Fact]
		public void NewPeriodIsSeenOnceAtItsBoundary()
		{
			// The storage starts with m_dtLast at MinValue, so the first time it sees counts as a
			// new period; 10:59 in the same hour does not, 11:00 does, and the same hour a day
			// later does too, since the day differs.
			HDStorage hourly = Storage(PageEvents.ByHour, "");
			Assert.True(hourly.TimeForFileIsDifferent(new DateTime(2024, 3, 5, 10, 5, 0)));
			Assert.False(hourly.TimeForFileIsDifferent(new DateTime(2024, 3, 5, 10, 59, 0)));
			Assert.True(hourly.TimeForFileIsDifferent(new DateTime(2024, 3, 5, 11, 0, 0)));
			Assert.True(hourly.TimeForFileIsDifferent(new DateTime(2024, 3, 6, 11, 0, 0)));

			// Starts on a Monday, stays in that week through the Sunday night after it, and sees
			// the next Monday as new.
			HDStorage weekly = Storage(PageEvents.ByWeek, "");
			Assert.True(weekly.TimeForFileIsDifferent(new DateTime(2024, 3, 4)));
			Assert.False(weekly.TimeForFileIsDifferent(new DateTime(2024, 3, 10, 23, 0, 0)));
			Assert.True(weekly.TimeForFileIsDifferent(new DateTime(2024, 3, 11)));

			// A triggered archive sees only its first time as new; a time a year later is still
			// expected to start no file by itself.
			HDStorage triggered = Storage(PageEvents.ByTrigger, "");
			Assert.True(triggered.TimeForFileIsDifferent(new DateTime(2024, 3, 5)));
			Assert.False(triggered.TimeForFileIsDifferent(new DateTime(2025, 1, 1)));
		}

		[Theory]
		[InlineData((int)PageEvents.Never, "", "", "Circular")]
		[InlineData((int)PageEvents.ByHour, "", "", "2024-03-05_15")]
		[InlineData((int)PageEvents.ByWeek, "", "", "2024-w10")]
		[InlineData((int)PageEvents.ByEvent, "", "", "2024-03-05_15-04-05")]
		[InlineData((int)PageEvents.ByEvent, "", "Batch 7", "Batch 7")]
		[InlineData((int)PageEvents.ByTrigger, "", "", "2024-03-05#15-04-05")]
		[InlineData((int)PageEvents.ByTrigger, "Run:1*?", "", "Run_1__")]
		public void TrendFileIsNamedByItsPageEvent(int pageEvent, string fileName, string dflt, string expected)
		{
			// Each case formats the same time stamp, 15:04:05: hourly names keep the hour, weekly
			// names the week number (10), and ByEvent the full stamp unless a default name such as
			// "Batch 7" is given. ByTrigger puts '#' between date and time, and a configured name
			// has ':', '*' and '?' replaced by '_', so "Run:1*?" becomes "Run_1__".
			Assert.Equal(expected, Storage((PageEvents)pageEvent, fileName).FormatTrendFileName(new DateTime(2024, 3, 5, 15, 4, 5), dflt));
		}

		[Theory]
		[InlineData("Max='100'", 150.0, 100.0)]
		[InlineData("Max='100' SurrogateMax='-1'", 150.0, -1.0)]
		[InlineData("Min='0'", -5.0, 0.0)]
		[InlineData("Min='0' SurrogateMin='99'", -5.0, 99.0)]
		[InlineData("Min='0' Max='100'", 50.0, 50.0)]
		public void RecordedValueIsClippedOrSubstitutedAtItsLimits(string limits, double raw, double recorded)
		{
			// Beyond a limit the value is clipped to it (150 over Max 100 gives 100) unless a
			// surrogate is set, which is recorded instead (-1, or 99 for -5 under Min 0); a value
			// inside the limits passes unchanged.
			var archive = new CArchiveDefinition(RulesXml.At("<Archive Name='RulesRam' Type='0' Location='0' MaxSamples='10' />"));
			var trend = new CTrendDefinition(RulesXml.At("<Trend Name='RulesTrend' " + limits + " />"), 0);
			trend.ArchiveDef = archive;
			trend.Connect(null, 0);
			double value = double.NaN;
			// The handler is added after Connect and before Record, so it sees only the sample
			// recorded below; value stays NaN if none comes.
			trend.OnNewInternalTrendData += (name, count, x, y, states) => value = (double)y;

			// CookData is private, so it is called by reflection to feed the raw value with a
			// quality and time before Record stores it.
			typeof(CTrendDefinition).GetMethod("CookData", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(trend, new object[] { raw, new OPCQuality(192), DateTime.Now });
			trend.Record(DateTime.Now);

			Assert.Equal(recorded, value);
		}

		[Fact]
		public void InfiniteRamArchiveWithoutCacheRecords()
		{
			// No MaxSamples and a cache size of 0; one Record call is expected to raise exactly
			// one new-data event.
			var archive = new CArchiveDefinition(RulesXml.At("<Archive Name='RulesRamInfinite' Type='1' Location='0' CacheSize='0' />"));
			var trend = new CTrendDefinition(RulesXml.At("<Trend Name='RulesTrend' />"), 0);
			trend.ArchiveDef = archive;
			trend.Connect(null, 0);
			int recorded = 0;
			trend.OnNewInternalTrendData += (name, count, x, y, states) => recorded++;

			trend.Record(DateTime.Now);

			Assert.Equal(1, recorded);
		}

		[Fact]
		public void SingleSampleOfANewFileIsStretchedInPlace()
		{
			// the archive's storage with what a trend's storage takes from it: name, folder and definition
			var archive = (ArchiveStorage)FormatterServices.GetUninitializedObject(typeof(ArchiveStorage));
			// Only the name, folder and definition are set on the uninitialized storage; the
			// trend's storage below is expected to need nothing else.
			SetField(archive, "m_strName", "RulesDisk");
			SetField(archive, "m_strPath", RulesXml.TempDir());
			SetField(archive, "m_archDef", new CArchiveDefinition(RulesXml.At(
				"<Archive Name='RulesDisk' Type='1'><Trends><Trend Name='RulesLevel' TrendItm='PLC.Level' /></Trends></Archive>")));
			var storage = new TrendStorage(archive, "RulesLevel");
			DateTime dt = new DateTime(2024, 3, 5, 6, 7, 0);

			// a new file, its first sample, then the same value a cycle later
			Assert.True(storage.CreateDataFile("2024-03-05_06-07"));
			// One sample at 06:07:00, then ChangeLastX moves the last time to 06:07:01 without a
			// second sample; saving the header should keep the count at 1 with To at 06:07:01.
			storage.AddSampleToTable(new DataSample { dTimeStamp = dt, dblValue = 5 }, false);
			storage.ChangeLastX(dt.AddSeconds(1));
			storage.SaveCurrentHeader();

			Assert.Equal(1, storage.FileIndex.CurrentHeader.SampleCount);
			Assert.Equal(dt.AddSeconds(1), storage.FileIndex.CurrentHeader.To);
		}

		[Fact]
		public void SampleArchivedByTheControllerMovesItsTopBit()
		{
			DateTime dt = new DateTime(2024, 3, 5, 6, 7, 8);
			// The raw state 0x80000001 is expected to become MaxValue together with flag
			// 0x04000000, while time and value pass through as given.
			var sample = new TrendSample(dt, 5, 0x80000001u);
			Assert.Equal(SampleStates.MaxValue | (SampleStates)0x04000000, sample.State);
			Assert.Equal(dt, sample.Time);
			Assert.Equal(5.0, sample.Value);

			// With a text X value instead of a time, Time falls back to DateTime.MinValue and the
			// text is kept as XValue.
			sample = new TrendSample("no time", 5, 0);
			Assert.Equal(DateTime.MinValue, sample.Time);
			Assert.Equal("no time", sample.XValue);
		}

		[Fact]
		public void RecipeFileNameStaysInsideTheRecipeFolder()
		{
			string dir = RulesXml.TempDir();
			var recipe = new CRecipeDefinition(RulesXml.At("<Recipe Name='RulesRecipe' Path='" + dir + "' Extension='1' />"));
			// Name "Mix" with number "1" gives the file Mix.R1 in the folder; a name that climbs
			// out with "..\..\" gives "" instead of a path.
			Assert.Equal(dir + "\\Mix.R1", recipe.AssembleRecipeFilename(dir, "", "Mix", "1"));
			Assert.Equal("", recipe.AssembleRecipeFilename(dir, "", "..\\..\\Mix", "1"));
		}

		[Fact]
		public void DeactivatedRightIsReadBackAsWritten()
		{
			// The attributes of an inactive, deleted right are written and read back, and both
			// flags must survive the round trip.
			var text = new System.IO.StringWriter();
			var writer = new System.Xml.XmlTextWriter(text);
			new RightDefinition { Name = "Edit", Active = false, Deleted = true }.WriteRightAttributes(writer);
			// Flush makes the writer pass its text to the StringWriter before it is read.
			writer.Flush();

			var right = new RightDefinition();
			Assert.True(right.ReadRightAttributes(RulesXml.At(text.ToString())));
			Assert.False(right.Active);
			Assert.True(right.Deleted);
		}

		[Fact]
		public void WeakPasswordViolatesEachCharacterRule()
		{
			PasswordConfig policies = Policies();
			var c = new PasswordCompliance();
			// "aaa" has 3 characters (under 6), three equal in a row (over 2), one distinct (under
			// 4), and no digit, special character or upper case. With no prior password and an
			// empty user name, those two rules stay NotChecked.
			Assert.False(policies.CheckPolicies("aaa", null, "", null, ref c));
			Assert.Equal(PolicyCompliance.Violated, c.MinimumLength);
			Assert.Equal(PolicyCompliance.Compliant, c.MaximumLength);
			Assert.Equal(PolicyCompliance.Violated, c.MaximumSubsequentEqualChars);
			Assert.Equal(PolicyCompliance.Violated, c.MinimumDifferentChars);
			Assert.Equal(PolicyCompliance.Compliant, c.MustContainLetters);
			Assert.Equal(PolicyCompliance.Violated, c.MustContainDigits);
			Assert.Equal(PolicyCompliance.Violated, c.MustContainSpecialCharacters);
			Assert.Equal(PolicyCompliance.Violated, c.MustContainUpperandLowerCase);
			Assert.Equal(PolicyCompliance.Compliant, c.ForbiddenPasswords);
			Assert.Equal(PolicyCompliance.NotChecked, c.MinimumDiffCharsToPriorPW);
			Assert.Equal(PolicyCompliance.NotChecked, c.UserNameUnequalPassword);

			c = new PasswordCompliance();
			Assert.False(policies.CheckPolicies("", null, "", null, ref c));
			Assert.Equal(PolicyCompliance.Violated, c.MinimumLength);
			c = new PasswordCompliance();
			// 11 characters, one over the maximum of 10.
			Assert.False(policies.CheckPolicies("Abcdef1!xyz", null, "", null, ref c));
			Assert.Equal(PolicyCompliance.Violated, c.MaximumLength);
		}

		[Fact]
		public void StrongPasswordPassesButNotAsTheUserNameOrAForbiddenOne()
		{
			PasswordConfig policies = Policies();
			var c = new PasswordCompliance();
			// Eight characters passing every rule; the prior "zzzzzz" shares no character, and the
			// user name "bob" differs.
			Assert.True(policies.CheckPolicies("Abc1!xyz", "zzzzzz", "bob", null, ref c));
			Assert.Equal(PolicyCompliance.Compliant, c.UserNameUnequalPassword);
			Assert.Equal(PolicyCompliance.Compliant, c.MinimumDiffCharsToPriorPW);

			c = new PasswordCompliance();
			// The forbidden list holds "Secret1!x", so the match is expected to ignore case.
			Assert.False(policies.CheckPolicies("SECRET1!x", null, "", null, ref c));
			Assert.Equal(PolicyCompliance.Violated, c.ForbiddenPasswords);

			c = new PasswordCompliance();
			// Equal to the user name "bob1!BOB" but for case, which is expected to count as equal.
			Assert.False(policies.CheckPolicies("Bob1!bob", null, "bob1!BOB", null, ref c));
			Assert.Equal(PolicyCompliance.Violated, c.UserNameUnequalPassword);
		}

		[Fact]
		public void NewPasswordMustDifferFromThePriorOneEvenWhenShifted()
		{
			PasswordConfig policies = Policies();
			var c = new PasswordCompliance();
			// c is reused without a reset here, so only MinimumDiffCharsToPriorPW is asserted.
			// Changing one last character is under the 3 required, and shifting the old password
			// one place to the right is caught too, so the comparison is not only position by
			// position; three added characters are enough.
			policies.CheckPolicies("Abc1!xyz", "Abc1!xyq", "", null, ref c);
			Assert.Equal(PolicyCompliance.Violated, c.MinimumDiffCharsToPriorPW);
			policies.CheckPolicies("xAbc1!xy", "Abc1!xy", "", null, ref c);
			Assert.Equal(PolicyCompliance.Violated, c.MinimumDiffCharsToPriorPW);
			policies.CheckPolicies("Abc1!xyz", "Abc1!", "", null, ref c);
			Assert.Equal(PolicyCompliance.Compliant, c.MinimumDiffCharsToPriorPW);
		}

		[Fact]
		public void RightGroupsRefuseDuplicatesAndUnknownNames()
		{
			// Adding a list that holds a duplicate returns false yet adds the new names, giving 3;
			// removing a list with an unknown name returns false yet removes the known one,
			// leaving 2.
			var groups = new RightGroups(new ArrayList(), "RulesRight");
			Assert.True(groups.Add("Operators"));
			Assert.False(groups.Add("Operators"));
			Assert.False(groups.Add(new[] { "Service", "Operators", "Admins" }));
			Assert.Equal(3, groups.Count);
			Assert.False(groups.Remove("Guests"));
			Assert.False(groups.Remove(new[] { "Service", "Guests" }));
			Assert.Equal(2, groups.Count);
			Assert.True(groups.Remove("Admins"));
			Assert.Equal(1, groups.Count);
		}

		private static PasswordConfig Policies()
		{
			// A password of 6 to 10 characters, at most 2 equal in a row, at least 4 different and
			// 3 differing from the prior one, with the content rules set to -1; "Secret1!x" is the
			// forbidden password.
			var policies = new PasswordConfig();
			Assert.True(policies.ReadPasswordPolicies(RulesXml.At(
				"<PasswordPolicies MinimumLength='6' MaximumLength='10' MaximumSubsequentEqualChars='2' MinimumDifferentChars='4'" +
				" MinimumDiffCharsToPriorPW='3' MustContainDigits='-1' MustContainLetters='-1' MustContainSpecialCharacters='-1'" +
				" MustContainUpperandLowerCase='-1' UserNameUnequalPassword='-1' />"), true));
			policies.ForbiddenPasswords.ReadForbiddenPasswords(RulesXml.At(
				"<BadPassWords><BadPassWord Name='Secret1!x' /></BadPassWords>"), true);
			return policies;
		}

		/// <summary>
		/// The storage of an archive with only its naming settings: the rules below use nothing
		/// else, and the constructor would hand the archive to the binary storage of a running
		/// project.
		/// </summary>
		private static HDStorage Storage(PageEvents pageEvent, string fileName)
		{
			var storage = (HDStorage)FormatterServices.GetUninitializedObject(typeof(HDStorage));
			// Only the fields read by TimeForFileIsDifferent and FormatTrendFileName are set;
			// m_dtLast at MinValue makes the first time seen differ.
			SetField(storage, "m_PageEvent", pageEvent);
			SetField(storage, "m_strFileName", fileName);
			SetField(storage, "m_strFileParams", "");
			SetField(storage, "m_dtLast", DateTime.MinValue);
			return storage;
		}

		private static object Field(object o, string name)
		{
			// Reads a private instance field of the object's runtime type; GetField gives null for
			// a wrong name, so a misspelled name fails with a NullReferenceException.
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		private static void SetField(object o, string name, object value)
		{
			o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
		}
	}
}
