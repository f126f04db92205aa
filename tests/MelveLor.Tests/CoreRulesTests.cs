using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MelveLor.Internals.LanguageSwitching;
using MelveLor.Internals.Project;
using MelveLor.Internals.Recipe;
using MelveLor.Internals.XML;
using MelveLor.LanguageSwitching;
using MelveLor.Project;
using Next_Generation_Driver;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// The rule tests touch the runtime's singletons (data access groups, logbook settings, the
	/// project's configuration, the demo notice); no test runs beside them (RuntimeFixture).
	/// </summary>
	[CollectionDefinition(Name)]
	public class RulesCollection : ICollectionFixture<RulesCollection.LoggedErrorsGuard>
	{
		/// <summary>
		/// The name joins the test classes that use [Collection(RulesCollection.Name)] into one
		/// collection.
		/// </summary>
		public const string Name = "Rules on the runtime's singletons";

		/// <summary>
		/// The errors the rule tests log on purpose are not the test project's: a runtime started
		/// after them would report them at its start (Tools.EventLog.ReportErrors).
		/// </summary>
		public sealed class LoggedErrorsGuard : IDisposable
		{
			/// <summary>
			/// Captured when the fixture is built, before the collection's first test, and restored
			/// after its last.
			/// </summary>
			private readonly bool m_bReportErrors = Tools.EventLog.ReportErrors;

			public void Dispose()
			{
				Tools.EventLog.ReportErrors = m_bReportErrors;
			}
		}
	}

	internal static class RulesXml
	{
		/// <summary>A reader standing on the first element of the text.</summary>
		internal static XmlTextReader At(string xml)
		{
			// MoveToContent skips the declaration, whitespace and comments, so attributes can be
			// read at once.
			var reader = new XmlTextReader(new StringReader(xml));
			reader.MoveToContent();
			return reader;
		}

		internal static string TempDir()
		{
			// Each call makes a new folder, so tests never see each other's files. The folders are
			// left in place.
			string dir = Path.Combine(Path.GetTempPath(), "MelveLorRules", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}

	/// <summary>
	/// Rules of the core: number and text formatting, date-time formats, the XML helpers, the
	/// project file and the licence.
	/// </summary>
	[Collection(RulesCollection.Name)]
	public class CoreRulesTests
	{
		[Fact]
		public void IntegersGetAVirtualDecimalPointAndFloatsFractionDigits()
		{
			// The expected texts are made with the current culture's decimal separator: 1234 with
			// two virtual decimals is 12.34. Floats get their decimals as fraction digits.
			Assert.Equal(12.34.ToString("F2"), NumberToString.FormatValueString((short)1234, OPCDataTypes.VT_I2, 2, NumberFormat.Number));
			Assert.Equal("1234", NumberToString.FormatValueString(1234, OPCDataTypes.VT_I4, 0, NumberFormat.Number));
			Assert.Equal(1234.0.ToString("F2"), NumberToString.FormatValueString(1234f, OPCDataTypes.VT_R4, 2, NumberFormat.Number));
		}

		[Fact]
		public void HexAndBinaryPadOnlyInTheirFullForms()
		{
			// Plain Hex has no padding. FullHex pads to the type's four digits, and the short -1
			// appears as its 16 bits, FFFF.
			Assert.Equal("A", NumberToString.FormatValueString((short)10, OPCDataTypes.VT_I2, 0, NumberFormat.Hex));
			Assert.Equal("000A", NumberToString.FormatValueString((short)10, OPCDataTypes.VT_I2, 0, NumberFormat.FullHex));
			Assert.Equal("FFFF", NumberToString.FormatValueString((short)-1, OPCDataTypes.VT_I2, 0, NumberFormat.FullHex));
			Assert.Equal("101", NumberToString.FormatValueString((byte)5, OPCDataTypes.VT_UI1, 0, NumberFormat.Binary));
			Assert.Equal("00000101", NumberToString.FormatValueString((byte)5, OPCDataTypes.VT_UI1, 0, NumberFormat.FullBinary));
		}

		[Fact]
		public void ValuesThatDoNotFitTheirTypeOrFormatGiveErrorTexts()
		{
			// 300 is outside VT_I1 (-128..127), a float has no hex form, and VT_EMPTY is no item
			// type: each gives an error text instead of an exception.
			Assert.Equal("FORMAT ERROR", NumberToString.FormatValueString(300, OPCDataTypes.VT_I1, 0, NumberFormat.Number));
			Assert.Equal("FORMAT ERROR", NumberToString.FormatValueString(1.5f, OPCDataTypes.VT_R4, 0, NumberFormat.Hex));
			Assert.Equal("INVALID ITEM", NumberToString.FormatValueString(1, OPCDataTypes.VT_EMPTY, 0, NumberFormat.Number));
		}

		[Fact]
		public void DesignPlaceholderHasTheWidthOfTheWidestValue()
		{
			// The placeholder is as wide as the longest short, -32768. With two virtual decimals
			// that is -000.00, without them -00000. FullHex of VT_UI2 gives four characters.
			Assert.Equal("-000.00", NumberToString.GetDesignDefault(OPCDataTypes.VT_I2, 2, NumberFormat.Number));
			Assert.Equal("-00000", NumberToString.GetDesignDefault(OPCDataTypes.VT_I2, 0, NumberFormat.Number));
			Assert.Equal("BBBB", NumberToString.GetDesignDefault(OPCDataTypes.VT_UI2, 0, NumberFormat.FullHex));
		}

		[Fact]
		public void TextPlaceholdersFormatTheRuntimeArguments()
		{
			// Each placeholder is @argument-number format[.decimals]@. 1234 N.2 gives 12.34, 255 X
			// gives FF, 255 H gives 000000FF, 1234.5 W.2 gives E2 notation, and S gives the text.
			// 45000.5 under L is an OLE date: day 45000 plus half a day, so noon.
			var te = new TextEntry { Text = "@1N.2@|@2X@|@3H@|@4W.2@|@5S@|@6Lyyyy-MM-dd HH:mm@" };
			string text = LNGStringFormatter.FormatLocalizedText(te, new object[] { 1234, 255, 255, 1234.5, "on", 45000.5 }, false);
			Assert.Equal(string.Join("|", 12.34.ToString("F2"), "FF", "000000FF", 1234.5.ToString("E2"), "on", "2023-03-15 12:00"), text);
		}

		[Fact]
		public void PlaceholderBeyondTheArgumentsIsReportedAndEscapedAtSignsStay()
		{
			var te = new TextEntry { Text = "@1S@ @2S@" };
			// A placeholder with no argument is reported by its number, followed by the
			// unformatted template.
			Assert.Equal("a INDEX : 2 : @1S@ @2S@", LNGStringFormatter.FormatLocalizedText(te, new object[] { "a" }, false));

			// A backslash before @ is dropped and starts no placeholder, with or without
			// arguments.
			te = new TextEntry { Text = "mail\\@host @1S@" };
			Assert.Equal("mail@host b", LNGStringFormatter.FormatLocalizedText(te, new object[] { "b" }, false));
			te = new TextEntry { Text = "mail\\@host" };
			Assert.Equal("mail@host", LNGStringFormatter.FormatLocalizedText(te, null, false));
		}

		[Theory]
		[InlineData(DateTimeMode.DateOnly, "yyyy-MM-dd")]
		[InlineData(DateTimeMode.TimeOnly, "HH:mm")]
		[InlineData(DateTimeMode.DateTime, "yyyy-MM-dd HH:mm")]
		[InlineData(DateTimeMode.TimeDate, "HH:mm yyyy-MM-dd")]
		[InlineData(DateTimeMode.DateCRTime, "yyyy-MM-dd\nHH:mm")]
		[InlineData(DateTimeMode.TimeCRDate, "HH:mm\nyyyy-MM-dd")]
		public void DateTimeFormatJoinsDateAndTimeByMode(DateTimeMode mode, string expected)
		{
			using (var format = new DateTimeFormat { FormatDate = "yyyy-MM-dd", FormatTime = "HH:mm", Mode = mode })
				Assert.Equal(expected, format.LocalizedDateTimeFormat);
		}

		[Fact]
		public void NamedFormatWithoutTextFallsBackToTheDefaultPattern()
		{
			// A pattern starting with @ names a text. Where no such text exists, the default date
			// and time patterns are joined by a space.
			using (var format = new DateTimeFormat { FormatDate = "@RulesNoSuchDate", FormatTime = "@RulesNoSuchTime" })
				Assert.Equal(DateTimeFormat.DefaultDateFormat + " " + DateTimeFormat.DefaultTimeFormat, format.LocalizedDateTimeFormat);
		}

		[Fact]
		public void ContentCopyKeepsTheTreeAndReplacesTheFirstTopDescription()
		{
			string dir = RulesXml.TempDir();
			string src = Path.Combine(dir, "src.xml"), dst = Path.Combine(dir, "dst.xml");
			// The source has a comment, text content, a nested Description and a second Head, so
			// the test shows that only the first top-level Description changes.
			File.WriteAllText(src,
				"<?xml version=\"1.0\"?>\n<Recipe Name=\"R\">\n\t<!-- note -->\n\t<Head Description=\"old\" Id=\"1\">" +
				"<Sub Description=\"deep\" /></Head>\n\t<Data>text</Data>\n\t<Head Description=\"second\" />\n</Recipe>");

			var res = XMLTools.ChangeXMLContent(src, dst, new DefaultElementHandler(), new DescriptionAttributeHandler("new"));

			Assert.Equal(ChangeContentErrors.Succeeded, res);
			var doc = new XmlDocument();
			doc.Load(dst);
			XmlElement root = doc.DocumentElement;
			Assert.Equal("R", root.GetAttribute("Name"));
			Assert.Equal(" note ", root.SelectSingleNode("comment()").Value);
			XmlNodeList heads = root.SelectNodes("Head");
			Assert.Equal("new", ((XmlElement)heads[0]).GetAttribute("Description"));
			Assert.Equal("1", ((XmlElement)heads[0]).GetAttribute("Id"));
			Assert.Equal("deep", ((XmlElement)heads[0].SelectSingleNode("Sub")).GetAttribute("Description"));
			Assert.Equal("second", ((XmlElement)heads[1]).GetAttribute("Description"));
			Assert.Equal("text", root.SelectSingleNode("Data").InnerText);
		}

		[Fact]
		public void ContentCopyKeepsCDataSections()
		{
			string dir = RulesXml.TempDir();
			string src = Path.Combine(dir, "src.xml"), dst = Path.Combine(dir, "dst.xml");
			File.WriteAllText(src, "<?xml version=\"1.0\"?>\n<Recipe Name=\"R\">\n\t<Data><![CDATA[a < b]]></Data>\n</Recipe>");

			Assert.Equal(ChangeContentErrors.Succeeded,
				XMLTools.ChangeXMLContent(src, dst, new DefaultElementHandler(), new DefaultAttributeHandler()));
			var doc = new XmlDocument();
			doc.Load(dst);
			Assert.Equal("a < b", doc.DocumentElement.SelectSingleNode("Data").InnerText);
		}

		[Fact]
		public void ContentCopyOfAMissingSourceReportsIt()
		{
			string dir = RulesXml.TempDir();
			var res = XMLTools.ChangeXMLContent(Path.Combine(dir, "none.xml"), Path.Combine(dir, "dst.xml"),
				new DefaultElementHandler(), new DefaultAttributeHandler());
			Assert.Equal(ChangeContentErrors.SourceFileNotFound, res);
			// A missing source leaves no destination file behind.
			Assert.False(File.Exists(Path.Combine(dir, "dst.xml")));
		}

		[Fact]
		public void AttributeReadersGiveTheDefaultForMissingOrUnreadableValues()
		{
			using (var reader = RulesXml.At("<A B='-1' T='true' D='1.5' I='x' Dt='14:05:09 31.12.2023' Bad='31.12.2023' />"))
			{
				// "-1" reads as true, while the text "true" does not give true.
				Assert.True(XMLTools.ReadBoolAttribute(reader, "B", false));
				Assert.False(XMLTools.ReadBoolAttribute(reader, "T", false));
				Assert.True(XMLTools.ReadBoolAttribute(reader, "None", true));
				Assert.Equal(1.5, XMLTools.ReadDoubleAttribute(reader, "D", 0));
				Assert.Equal(7, XMLTools.ReadIntAttribute(reader, "I", 7));
				Assert.Equal("dflt", XMLTools.ReadStringAttribute(reader, "None", "dflt"));
				// The time comes before the date. A value with only a date, like a missing
				// attribute, gives DateTime.MinValue.
				Assert.Equal(new DateTime(2023, 12, 31, 14, 5, 9), XMLTools.ReadDTAttribute(reader, "Dt"));
				Assert.Equal(DateTime.MinValue, XMLTools.ReadDTAttribute(reader, "Bad"));
				Assert.Equal(DateTime.MinValue, XMLTools.ReadDTAttribute(reader, "None"));
			}
		}

		[Fact]
		public void ValueAttributesAreStoredDividedByTheFactorAndReadBackMultiplied()
		{
			var sw = new StringWriter();
			using (var writer = new XmlTextWriter(sw))
			{
				writer.WriteStartElement("V");
				// Values are stored divided by the factor, one attribute per element named
				// Name_Value_index: 25 / 10 is stored as "2.5" and read back as 25.
				XMLTools.WriteAttributeObject(writer, "Rec", new int[] { 25, 30 }, 10);
				XMLTools.WriteAttributeObject(writer, "One", 2.5f, 10);
				XMLTools.WriteAttributeObject(writer, "Dt", new DateTime(2024, 3, 5, 6, 7, 8), 10);
				writer.WriteEndElement();
			}
			using (var reader = RulesXml.At(sw.ToString()))
			{
				Assert.Equal("2.5", reader.GetAttribute("Rec_Value_0"));
				Assert.Equal(new int[] { 25, 30 }, XMLTools.GetAttributeObject(reader, "Rec", 10));
				Assert.Equal(2.5f, XMLTools.GetAttributeObject(reader, "One", 10));
				Assert.Equal(new DateTime(2024, 3, 5, 6, 7, 8), XMLTools.GetAttributeObject(reader, "Dt", 10));
			}
		}

		[Fact]
		public void ProjectFileFallsBackToTheTestFolderAndWantsItsRootElement()
		{
			// These are runtime singletons, so the finally block restores all three for the tests
			// after this one.
			var config = SC.SysConti.SystemConfig;
			string oldName = config.ProjectName, oldPath = config.ProjectPath, oldDir = ProjectManager.TestProjectDir;
			string dir = RulesXml.TempDir();
			File.WriteAllText(Path.Combine(dir, "Good.vwn"), "<?xml version=\"1.0\"?><MelveLorProjectFile><Configuration /></MelveLorProjectFile>");
			File.WriteAllText(Path.Combine(dir, "Other.vwn"), "<?xml version=\"1.0\"?><Other />");
			try
			{
				ProjectManager.TestProjectDir = dir;
				var file = new ProjectFile();
				Assert.True(file.OpenProjectFile("Good"));
				// The name is looked up in TestProjectDir, and ProjectPath then ends with the
				// directory separator.
				Assert.Equal(dir + FileTools.DirSep, config.ProjectPath);
				Assert.True(file.GotoConfiguration());
				file.CloseProjectFile();

				// A file whose root is not MelveLorProjectFile is refused and leaves no reader
				// open.
				Assert.False(file.OpenProjectFile("Other"));
				Assert.Null(file.Reader);
				Assert.False(file.OpenProjectFile("Missing"));
			}
			finally
			{
				ProjectManager.TestProjectDir = oldDir;
				config.ProjectName = oldName;
				config.ProjectPath = oldPath;
			}
		}

		[Fact]
		public void RefusedLicenceStaysTheDemoAndShowsTheDemoNotice()
		{
			var licence = new License();
			bool noticeShown = false;
			// A WinForms timer ticks on this thread only while a message loop runs. The test
			// relies on one running while the notice is open inside GetLicenseInfo, and closes the
			// notice from the tick.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
					if (form is DemoMessage)
					{
						noticeShown = true;
						form.Close();
						break;
					}
			};
			timer.Start();
			try
			{
				licence.GetLicenseInfo();
			}
			finally
			{
				timer.Dispose();
			}

			Assert.True(noticeShown);
			Assert.True(licence.Demo);
			// -1 and "Demo" are what the demo leaves in place when no licence is accepted.
			Assert.Equal(-1, licence.PowerTagsAllowed);
			Assert.Equal("Demo", licence.Licensee);
		}
	}
}
