/*
 * Tests the forms library without a runtime. SFCLoader builds a SmartForm or PrinterForm from a
 * content file, NumToStringConverter gives the text of a value, ProjectFormHistory walks back and
 * forward, and TrendCurve gives marker values; several controls are checked as they paint, scale,
 * list rows and take focus. Each test instance creates its own temporary folder and sets the
 * invariant culture in the constructor, and Dispose restores the culture and deletes the folder.
 * WriteSfc writes every content file there under one fixed name. PadJobTests reuses Click but runs
 * on the runtime fixture's thread against the loaded test project, entering values through the
 * input pads and a VarIn's edit field.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.Forms;
using MelveLor.Forms.Internals;
using MelveLor.Forms.Trend;
using MelveLor.Trend;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// Rules under the forms: a SmartForm built from a content file, the text a VarIn/VarOut shows
	/// for a value, the screen history behind Back/Forward, and the trend curve's marker values.
	/// No runtime is started.
	/// </summary>
	public class FormsRulesTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test writes into a folder of its own,
		/// named with a fresh GUID.
		/// </summary>
		private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "FormsRules" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The thread's culture as it was before the test; Dispose puts it back.
		/// </summary>
		private readonly CultureInfo m_Culture = Thread.CurrentThread.CurrentCulture;

		public FormsRulesTests()
		{
			Directory.CreateDirectory(m_Folder);
			// Invariant culture makes the expected number texts use a dot, as in "12.34".
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = m_Culture;
			// The delete is recursive, so it also removes Probe.sfc and any resx a test wrote.
			Directory.Delete(m_Folder, true);
		}

		private string WriteSfc(string root)
		{
			string path = Path.Combine(m_Folder, "Probe.sfc");
			// Every call overwrites the same Probe.sfc, adding an XML declaration in front of the
			// given root element.
			File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + root);
			return path;
		}

		// ---- SFCLoader: SmartForm content files ----

		private static readonly string Content =
			"<SmartForm xmlns:wfml=\"http://www.torrerel.com/DTD/WFML\" Name=\"Probe\" Text=\"Probe\" ClientSize=\"320, 200\" wfml:AcceptButton=\"btnOk\">" +
			"<Panel Name=\"pnl\" Location=\"0, 100\" Size=\"300, 90\">" +
			"<Button Name=\"btnOk\" Size=\"80, 24\"><Button.Location X=\"5\" Y=\"6\" /><Button.Text>OK</Button.Text></Button>" +
			"</Panel>" +
			"<TextBox Name=\"txt\" Location=\"10, 20\" {0}/>" +
			"</SmartForm>";

		/// <summary>
		/// A form subclass for the loader that fills an existing form. The content's
		/// TextChanged="Probe.OnTextChanged" is wired to this method, and Probe is the Name of the
		/// content's root.
		/// </summary>
		public class ProbeForm : SmartForm
		{
			/// <summary>
			/// Counts the calls of OnTextChanged, so the test can check the event was wired exactly
			/// once.
			/// </summary>
			public int Changes;

			public void OnTextChanged(object sender, EventArgs e)
			{
				Changes++;
			}
		}

		[Fact]
		public void ContentFileBuildsFormWithItsControlsAndProperties()
		{
			// Formatting with "" leaves the TextBox with no extra attributes. The button's
			// Location comes from a property element with X and Y, and its Text from element
			// content, while the panel's Location is an attribute "0, 100".
			var form = Assert.IsType<SmartForm>(new SFCLoader().Load(WriteSfc(string.Format(Content, ""))));
			Assert.Equal("Probe", form.Text);
			Assert.Equal(new Size(320, 200), form.ClientSize);
			var panel = Assert.IsType<Panel>(form.Controls["pnl"]);
			Assert.Equal(new Point(0, 100), panel.Location);
			var button = Assert.IsType<Button>(panel.Controls["btnOk"]);
			Assert.Equal(new Point(5, 6), button.Location);
			Assert.Equal("OK", button.Text);
			Assert.IsType<TextBox>(form.Controls["txt"]);
		}

		// ---- Controls that show a process value ----

		[Fact]
		public void DateTimeInShowsOneLetterFieldsAsNumbers()
		{
			using (var form = new Form())
			{
				var input = new DateTimeIn { Size = new Size(360, 40) };
				// One-letter patterns print without leading zeros. 5 March 2024 at 14:07:09.400
				// shows day "5", month "3", second "9", and "f" shows the tenths of 400 ms, "4".
				input.DateTimeFormat = new MelveLor.LanguageSwitching.DateTimeFormat { FormatDate = "M/d/yyyy", FormatTime = "H:mm:s.f" };
				input.Value = new DateTime(2024, 3, 5, 14, 7, 9, 400);
				form.Controls.Add(input);
				form.Show();
				// Paints once so the field labels are laid out and filled before they are read.
				input.Refresh();
				var texts = new System.Collections.Generic.Dictionary<DateTimeIn.LabelTypes, string>();
				foreach (Control control in input.Controls)
				{
					var field = control as DateTimeIn.DateTimeLabel;
					if (field != null && field.Visible)
						texts[field.Type] = field.Text;
				}
				Assert.Equal(new[] { "5", "3", "9", "4" }, new[] { texts[DateTimeIn.LabelTypes.Day], texts[DateTimeIn.LabelTypes.Month],
					texts[DateTimeIn.LabelTypes.Second], texts[DateTimeIn.LabelTypes.Milli] });
			}
		}

		/// <summary>
		/// Makes the protected OnChange callable, so a test can hand the bar a process value with
		/// quality 192 as if it came from an item.
		/// </summary>
		public class ProbeBar : Bar
		{
			public void ShowValue(double value)
			{
				OnChange(this, new AnalogChangeEventArgs(ChangeSources.Process, false, value, 0, value, 0, 192, DateTime.Now));
			}
		}

		[Fact]
		public void BarReportsALimitCrossingOnceHoweverOftenItRepaints()
		{
			using (var form = new Form())
			{
				var bar = new ProbeBar { Size = new Size(60, 200) };
				((ISupportInitialize)bar).BeginInit();
				// Limits at 30, 70 and 100. A value of 85 lies above 70 and below 100, so it falls
				// into the yellow-to-red band.
				bar.Limits.Add(new LimitItem(30, Color.Lime, false, ""));
				bar.Limits.Add(new LimitItem(70, Color.Yellow, false, ""));
				bar.Limits.Add(new LimitItem(100, Color.Red, false, ""));
				((ISupportInitialize)bar).EndInit();
				form.Controls.Add(bar);
				form.Show();
				int nLimits = 0;
				// Subscribes only after the form is shown, so events raised during setup are not
				// counted. ShowValue(85) must raise Limit once, and the two repaints after it must
				// not raise it again.
				bar.Limit += (sender, e) => nLimits++;
				bar.ShowValue(85);
				bar.Refresh();
				bar.Refresh();
				Assert.Equal(1, nLimits);
			}
		}

		// ---- Process: an external program ----

		[Fact]
		public void StartedProcessReportsItsRedirectedOutput()
		{
			using (var process = new MelveLor.Forms.Process())
			using (var lines = new System.Collections.Concurrent.BlockingCollection<string>())
			{
				process.StartInfo.FileName = "/bin/echo";
				process.StartInfo.Arguments = "ready";
				// Redirecting standard output requires UseShellExecute to be false; EndInit
				// finishes the component's setup before it starts.
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.RedirectStandardOutput = true;
				process.EndInit();
				// The end of the output arrives as a null Data, which is left out.
				process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
				process.StartProcess();
				string line;
				// Waits up to ten seconds for the first line.
				Assert.True(lines.TryTake(out line, 10000));
				Assert.Equal("ready", line);
			}
		}

		[Fact]
		public void IdReferenceResolvesOnceAllObjectsExist()
		{
			var form = (SmartForm)new SFCLoader().Load(WriteSfc(string.Format(Content, "")));
			// The root's AcceptButton names btnOk before the panel that holds it is read, so the
			// reference can only be resolved after the whole file is built.
			Assert.Same(form.Controls["pnl"].Controls["btnOk"], form.AcceptButton);
		}

		[Fact]
		public void LoaderWithFormFillsThatFormAndWiresEvents()
		{
			var form = new ProbeForm();
			// Load returns the form passed to the constructor. The {0} slot gives the TextBox a
			// TextChanged attribute, so setting its text once makes Changes 1.
			Assert.Same(form, new SFCLoader(form).Load(WriteSfc(string.Format(Content, "TextChanged=\"Probe.OnTextChanged\" "))));
			var text = Assert.IsType<TextBox>(form.Controls["txt"]);
			text.Text = "changed";
			Assert.Equal(1, form.Changes);
		}

		[Fact]
		public void ResourceValueComesFromTheResxNamedByTheForm()
		{
			// The writer is disposed before loading, so the resx file is complete on disk. It lies
			// next to Probe.sfc, which names it as wfml:resource.
			using (var writer = new ResXResourceWriter(Path.Combine(m_Folder, "Probe.resx")))
			{
				writer.AddResource("Caption", "From the resources");
			}
			var form = (SmartForm)new SFCLoader().Load(WriteSfc(
				"<SmartForm xmlns:wfml=\"http://www.torrerel.com/DTD/WFML\" wfml:resource=\"Probe.resx\" Text=\"@SFCRes:Caption\" />"));
			Assert.Equal("From the resources", form.Text);
		}

		[Fact]
		public void UnknownRootTypeThrows()
		{
			// A root element that names no known type makes Load throw TypeLoadException.
			Assert.Throws<TypeLoadException>(() => new SFCLoader().Load(WriteSfc("<NoSuchForm Text=\"x\" />")));
		}

		[Fact]
		public void CommandsNamingOneVariableStaySeparateObjects()
		{
			// Two SetBit commands with the same Name must stay two objects, each keeping its own
			// BitNumber.
			var form = (SmartForm)new SFCLoader().Load(WriteSfc(
				"<SmartForm xmlns:wfml=\"http://www.torrerel.com/DTD/WFML\"><SmartForm.Events><SmartFormEvents Event=\"Click\"><SmartFormEvents.Commands>" +
				"<SetBit Name=\"PLC.Alarms\" BitNumber=\"0\" /><SetBit Name=\"PLC.Alarms\" BitNumber=\"1\" />" +
				"</SmartFormEvents.Commands></SmartFormEvents></SmartForm.Events></SmartForm>"));
			var commands = form.Events["Click"].Commands;
			Assert.Equal("0", Assert.IsType<MelveLor.Forms.Commands.SetBit>(commands[0]).BitNumber);
			Assert.Equal("1", Assert.IsType<MelveLor.Forms.Commands.SetBit>(commands[1]).BitNumber);
		}

		[Fact]
		public void LanguageComboBoxAndPrintCommandArePlacedAndComponentKnownByName()
		{
			// wfml:Provider names the PrintHandler by its Name, and the Print command must get
			// that component as its Provider.
			var form = (SmartForm)new SFCLoader().Load(WriteSfc(
				"<SmartForm xmlns:wfml=\"http://www.torrerel.com/DTD/WFML\"><LanguageComboBox Name=\"lcb\" /><PrintHandler Name=\"ph\" />" +
				"<SmartForm.Events><SmartFormEvents Event=\"Click\"><SmartFormEvents.Commands><Print wfml:Provider=\"ph\" />" +
				"</SmartFormEvents.Commands></SmartFormEvents></SmartForm.Events></SmartForm>"));
			Assert.IsType<MelveLor.Forms.LanguageSwitching.LanguageComboBox>(form.Controls["lcb"]);
			var print = Assert.IsType<MelveLor.Forms.Printing.Commands.Print>(Assert.Single(form.Events["Click"].Commands));
			Assert.IsType<MelveLor.Forms.Printing.PrintHandler>(print.Provider);
		}

		[Fact]
		public void PrinterFormPlacesItsDateTimeElement()
		{
			// Under a PrinterForm, Text and DateTime become the printing library's elements, not
			// System.DateTime.
			var form = Assert.IsType<MelveLor.Forms.Printing.PrinterForm>(new SFCLoader().Load(WriteSfc(
				"<PrinterForm xmlns:wfml=\"http://www.torrerel.com/DTD/WFML\"><Text Name=\"txt\" /><DateTime Name=\"now\" /></PrinterForm>")));
			Assert.IsType<MelveLor.Forms.Printing.Text>(form.Controls["txt"]);
			Assert.IsType<MelveLor.Forms.Printing.DateTime>(form.Controls["now"]);
		}

		// ---- NumToStringConverter: the text of VarIn, VarOut and list columns ----

		[Fact]
		public void BoolShowsOneOrZeroWhateverTheFormat()
		{
			// VT_BOOL gives "1" or "0" and ignores both the decimals and the format.
			Assert.Equal("1", NumToStringConverter.FormatValueString(true, DataTypes.VT_BOOL, 2, Format.Hex));
			Assert.Equal("0", NumToStringConverter.FormatValueString(false, DataTypes.VT_BOOL, 0, Format.Number));
		}

		[Fact]
		public void IntegerNumberShowsImpliedDecimals()
		{
			// For integers the decimals are implied: 1234 with 2 decimals is 1234 / 100, shown as
			// "12.34".
			Assert.Equal("12.34", NumToStringConverter.FormatValueString((short)1234, DataTypes.VT_I2, 2, Format.Number));
			Assert.Equal("1234", NumToStringConverter.FormatValueString((short)1234, DataTypes.VT_I2, 0, Format.Number));
		}

		[Fact]
		public void ThirtyTwoBitIntegersOfBothVariantTypesAreFormatted()
		{
			Assert.Equal("12.34", NumToStringConverter.FormatValueString(1234, DataTypes.VT_I4, 2, Format.Number));
			// 255 as VT_UI4 in Hex gives "FF", in capitals and with no prefix.
			Assert.Equal("FF", NumToStringConverter.FormatValueString(255u, DataTypes.VT_UI4, 0, Format.Hex));
		}

		[Fact]
		public void BinaryShowsAllBitsOfTheType()
		{
			// Binary pads to the type's width: sbyte -1 gives eight ones, and ushort 5 gives
			// sixteen digits ending in 101.
			Assert.Equal("11111111", NumToStringConverter.FormatValueString((sbyte)-1, DataTypes.VT_I1, 0, Format.Binary));
			Assert.Equal("0000000000000101", NumToStringConverter.FormatValueString((ushort)5, DataTypes.VT_UI2, 0, Format.Binary));
		}

		[Fact]
		public void ValueOutsideTheTypeGivesFormatError()
		{
			// 300 does not fit VT_UI1, whose range is 0 to 255.
			Assert.Equal("FORMAT ERROR", NumToStringConverter.FormatValueString(300, DataTypes.VT_UI1, 0, Format.Binary));
		}

		[Fact]
		public void FloatHasNoHexForm()
		{
			Assert.Equal("FORMAT ERROR", NumToStringConverter.FormatValueString(1.5f, DataTypes.VT_R4, 0, Format.Hex));
		}

		[Fact]
		public void FloatNumberUsesDecimalsAsPrecisionOnly()
		{
			// A float is not scaled as an integer is: 3.14159 with 2 decimals is rounded to
			// "3.14".
			Assert.Equal("3.14", NumToStringConverter.FormatValueString(3.14159, DataTypes.VT_R8, 2, Format.Number));
		}

		[Fact]
		public void MissingValueAndUnknownTypeGiveTexts()
		{
			// A null value and an item type of VT_EMPTY each give a fixed text instead of a
			// number.
			Assert.Equal("unassigned value", NumToStringConverter.FormatValueString(null, DataTypes.VT_I2, 0, Format.Number));
			Assert.Equal("INVALID ITEM", NumToStringConverter.FormatValueString(1, DataTypes.VT_EMPTY, 0, Format.Number));
		}

		// ---- ProjectFormHistory: Back / Forward ----

		private static ProjectForm Entry(string name)
		{
			// A history entry whose file name is its name with ".sfc" appended.
			return new ProjectForm(name, name + ".sfc");
		}

		[Fact]
		public void BackAndForwardWalkTheVisitedScreens()
		{
			var history = new ProjectFormHistory();
			ProjectForm a = Entry("A"), b = Entry("B"), c = Entry("C");
			history.Navigate(a);
			history.Navigate(b);
			history.Navigate(c);
			Assert.False(history.CanForward);
			// From C, Back gives B and then A. At the first entry CanBack is false and Back
			// returns null; Forward then returns B and C, and null after C.
			Assert.Same(b, history.Back());
			Assert.Same(a, history.Back());
			Assert.False(history.CanBack);
			Assert.Null(history.Back());
			Assert.Same(b, history.Forward());
			Assert.Same(c, history.Forward());
			Assert.Null(history.Forward());
		}

		[Fact]
		public void NavigatingAfterBackDropsTheScreensAhead()
		{
			var history = new ProjectFormHistory();
			history.Navigate(Entry("A"));
			history.Navigate(Entry("B"));
			history.Navigate(Entry("C"));
			history.Back();
			history.Navigate(Entry("D"));
			// Visiting A, B and C, going back to B and then navigating to D drops C. Forms lists
			// the newest first: D, B, A.
			Assert.Equal(new[] { "D", "B", "A" }, history.Forms);
			Assert.False(history.CanForward);
		}

		[Fact]
		public void HistoryKeepsOnlyTheNewestScreens()
		{
			var history = new ProjectFormHistory();
			// With Size 2, a third visit pushes out the oldest, A.
			history.Size = 2;
			history.Navigate(Entry("A"));
			history.Navigate(Entry("B"));
			history.Navigate(Entry("C"));
			Assert.Equal(new[] { "C", "B" }, history.Forms);
		}

		[Fact]
		public void LockedHistoryNeitherRecordsNorMoves()
		{
			var history = new ProjectFormHistory();
			history.Navigate(Entry("A"));
			history.Navigate(Entry("B"));
			// While locked, C is not recorded and Back neither moves nor returns an entry; after
			// unlocking the list is still B, A.
			history.Locked = true;
			history.Navigate(Entry("C"));
			Assert.False(history.CanBack);
			Assert.Null(history.Back());
			history.Locked = false;
			Assert.Equal(new[] { "B", "A" }, history.Forms);
		}

		// ---- TrendCurve ----

		[Fact]
		public void DesignerWritesCurveAsOneConstructorCall()
		{
			var curve = new TrendCurve();
			curve.SetMinMaxValue(-5, 50);
			curve.Style = TrendCurveStyles.Step;
			curve.Archive = "Arc";
			curve.Trend = "Temp";
			curve.FileName = "old.dat";
			curve.UnitConversion = true;
			// The converter describes the curve as one constructor call. Invoking that call must
			// build a copy carrying all seven values set above, with the limits -5 and 50 coming
			// back as doubles.
			var descriptor = Assert.IsType<InstanceDescriptor>(
				TypeDescriptor.GetConverter(curve).ConvertTo(curve, typeof(InstanceDescriptor)));
			var copy = (TrendCurve)descriptor.Invoke();
			Assert.Equal(new object[] { -5.0, 50.0, TrendCurveStyles.Step, "Arc", "Temp", "old.dat", true },
				new object[] { copy.MinValue, copy.MaxValue, copy.Style, copy.Archive, copy.Trend, copy.FileName, copy.UnitConversion });
		}

		/// <summary>
		/// A fixed base time, so sample times and the time scale line up from test to test.
		/// </summary>
		private static readonly DateTime T0 = new DateTime(2024, 1, 1, 12, 0, 0);

		private static TrendChart ChartWithSamples(TrendCurve curve)
		{
			// An offline time scale of 100 seconds ending at T0+100 shows the window T0 to T0+100.
			// It holds samples of 10 at 20 s and 50 at 60 s.
			var chart = new TrendChart();
			((ISupportInitialize)chart).BeginInit();
			chart.Size = new Size(640, 400);
			chart.TimeScale.Online = false;
			chart.TimeScale.Resolution = TimeSpan.FromSeconds(100);
			chart.TimeScale.To = T0.AddSeconds(100);
			chart.Curves.Add(curve);
			((ISupportInitialize)chart).EndInit();
			var samples = new[]
			{
				new TrendSample(T0.AddSeconds(20), 10.0, 0),
				new TrendSample(T0.AddSeconds(60), 50.0, 0),
			};
			// The curve's samples are handed in through the non-public event args and the curve's
			// private handler for requested archive data, as the archive would deliver them.
			var args = (RequestedTrendDataEventArgs)Activator.CreateInstance(typeof(RequestedTrendDataEventArgs),
				BindingFlags.Instance | BindingFlags.NonPublic, null,
				new object[] { "", T0, T0.AddSeconds(100), curve.Trend, samples }, null);
			typeof(TrendCurve).GetMethod("_archive_RequestedTrendData", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(curve, new object[] { null, args });
			return chart;
		}

		private static int PositionOf(TrendChart chart, DateTime time)
		{
			// The time's position on the chart's time scale, rounded to a whole pixel.
			return (int)Math.Round(chart.TimeScale.TimeToPosition(time));
		}

		[Fact]
		public void InterpolatedCurveGivesValueBetweenSamples()
		{
			var curve = new TrendCurve { Trend = "Temp" };
			var chart = ChartWithSamples(curve);
			MarkerPoint point = curve.GetMarkerPointAt(PositionOf(chart, T0.AddSeconds(40)));
			Assert.True(point.Valid);
			// Interpolating linearly between 10 at 20 s and 50 at 60 s gives 30 at 40 s. The range
			// of 28 to 32 allows for rounding the position to a pixel.
			Assert.InRange(point.Value, 28, 32);
		}

		[Fact]
		public void StepCurveHoldsTheLastSample()
		{
			var curve = new TrendCurve { Trend = "Temp", Style = TrendCurveStyles.Step };
			var chart = ChartWithSamples(curve);
			MarkerPoint point = curve.GetMarkerPointAt(PositionOf(chart, T0.AddSeconds(40)));
			Assert.True(point.Valid);
			// A step curve holds the sample at 20 s, 10, until the next one at 60 s.
			Assert.Equal(10.0, point.Value);
		}

		[Fact]
		public void MarkerOutsideTheSamplesIsInvalid()
		{
			var curve = new TrendCurve { Trend = "Temp" };
			var chart = ChartWithSamples(curve);
			// 5 s lies before the first sample and 90 s after the last, so neither position has a
			// valid value.
			Assert.False(curve.GetMarkerPointAt(PositionOf(chart, T0.AddSeconds(5))).Valid);
			Assert.False(curve.GetMarkerPointAt(PositionOf(chart, T0.AddSeconds(90))).Valid);
		}

		// ---- PopupInfo: the info window of a VarIn ----

		[Fact]
		public void InfoWindowShowsOnFocusWhileTheVarInKeepsTheFocus()
		{
			using (var form = new Form())
			using (var popup = new PopupInfo())
			{
				// Both VarIns share one PopupInfo, whose info window is read from its private
				// field _frmLimit.
				var first = new VarIn { PopupInfo = popup };
				var second = new VarIn { PopupInfo = popup, Top = 60 };
				var other = new Button { Top = 120 };
				form.Controls.AddRange(new Control[] { first, second, other });
				form.Show();
				var field = typeof(PopupInfo).GetField("_frmLimit", BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (VarIn varIn in new[] { first, second })
				{
					varIn.Focus();
					Application.DoEvents();
					// The window must show as each VarIn gets the focus, and the VarIn must keep
					// that focus. Moving the focus to the button must hide the window.
					Assert.True(((Form)field.GetValue(popup)).Visible);
					Assert.True(varIn.ContainsFocus);
				}
				other.Focus();
				Application.DoEvents();
				Assert.False(((Form)field.GetValue(popup)).Visible);
				((Form)field.GetValue(popup)).Dispose();
			}
		}

		// ---- Painting ----

		[Fact]
		public void DisabledTextIsDrawnEngraved()
		{
			using (var bitmap = new Bitmap(80, 30))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(SystemColors.Control);
				// Draws the text in the disabled form on a background of the control color; the
				// test passes if any pixel differs from that background.
				CtrlPaint.DrawText(g, "Load", SystemFonts.DefaultFont, SystemColors.ControlText, SystemColors.Control,
					new Rectangle(0, 0, 80, 30), ContentAlign.MiddleCenter, true, false);
				bool drawn = false;
				for (int x = 0; x < 80 && !drawn; x++)
					for (int y = 0; y < 30 && !drawn; y++)
						drawn = bitmap.GetPixel(x, y).ToArgb() != SystemColors.Control.ToArgb();
				Assert.True(drawn);
			}
		}

		[Fact]
		public void LabelAsHighAsItsFontShowsItsText()
		{
			Font font = SystemFonts.DefaultFont;
			// The bitmap is exactly as high as the font, so the text must fit without being
			// clipped away. A pixel with red below 128 on the white background counts as drawn.
			using (var bitmap = new Bitmap(100, font.Height))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				CtrlPaint.DrawText(g, "User name", font, Color.Black, new Rectangle(0, 0, 100, font.Height), HorizontalAlignment.Left);
				bool drawn = false;
				for (int x = 0; x < 100 && !drawn; x++)
					for (int y = 0; y < font.Height && !drawn; y++)
						drawn = bitmap.GetPixel(x, y).R < 128;
				Assert.True(drawn);
			}
		}

		// ---- ScaleImpl: the steps automatic alignment writes back ----

		[Fact]
		public void AutomaticStepOfAnIntegerItemIsWrittenBackThroughItsUnit()
		{
			// a display unit that shows twice the raw value
			var unit = new UnitClass("Double", UnitClass.UnitSwitches.Language);
			// The unit class has one unit for switch 1033, and ChangeUnitLCID(1033) selects it.
			using (var reader = RulesXml.At("<Class Name=\"Double\" Switch=\"1033\"><Units><Unit SwitchID=\"1033\" x2=\"1\" y2=\"2\" /></Units></Class>"))
				unit.ReadUnitClass(reader);
			unit.ChangeUnitLCID(1033);
			using (var parent = new Control())
			using (var scale = new ScaleImpl(parent))
			{
				scale.ItemDataType = DataTypes.VT_I4;
				scale.UnitClass = unit;
				scale.AutoAlignment.Enabled = true;
				scale.OuterRect = new Rectangle(0, 0, 80, 300);
				// the points run 0, step, 2·step ... in shown values
				double shownStep = scale.ScalePoints[1].Value - scale.ScalePoints[0].Value;
				// ScaleAlign, the step automatic alignment chose for the VT_I4 item, converted
				// through the unit must equal the distance of the first two scale points in shown
				// values, to nine digits.
				Assert.Equal(shownStep, unit.CalculateValue(scale.ScaleAlign), 9);
			}
		}

		// ---- ButtonBase: the focus on a click ----

		[Fact]
		public void KeyWithoutFocusOnClickLeavesTheFocusInTheField()
		{
			using (var form = new Form())
			{
				var field = new TextBox();
				var key = new CommandButton { FocusOnClick = false, Top = 30 };
				var button = new CommandButton { Top = 60 };
				form.Controls.AddRange(new Control[] { field, key, button });
				form.Show();
				field.Focus();
				Click(key);
				// Clicking the key with FocusOnClick off leaves the focus in the text box, while
				// the plain button takes it.
				Assert.True(field.Focused);
				Click(button);
				Assert.True(button.Focused);
			}
		}

		// ---- DateTimeIn: its fields ----

		[Fact]
		public void DateTimeInFieldIsAsWideAsItsText()
		{
			using (var form = new Form())
			{
				var input = new DateTimeIn { Size = new Size(360, 40) };
				form.Controls.Add(input);
				form.Show();
				// the fields are laid out when the control paints
				input.Refresh();
				int nFields = 0;
				foreach (Control control in input.Controls)
				{
					var field = control as DateTimeIn.DateTimeLabel;
					// the separators and spaces come after the fields among the label types
					if (field == null || !field.Visible || field.Type >= DateTimeIn.LabelTypes.Space)
						continue;
					nFields++;
					int nText = TextRenderer.MeasureText(field.Text, field.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
					// Each visible field must be at least as wide as its text measured without
					// padding.
					Assert.True(field.Width >= nText, "\"" + field.Text + "\" is " + field.Width + " wide, its text " + nText);
				}
				// At least one field must have been checked, so the loop cannot pass without
				// testing anything.
				Assert.True(nFields > 0);
			}
		}

		/// <summary>A left click as the window system delivers it to the control.</summary>
		internal static void Click(Control control)
		{
			// The left button's down and up messages are sent synchronously to the control's
			// window. DoEvents then handles whatever those messages posted.
			WinAPI.SendMessage(control.Handle, 0x0201, 1, 0);
			WinAPI.SendMessage(control.Handle, 0x0202, 0, 0);
			Application.DoEvents();
		}

		// ---- ControlBase: scaling its fonts ----

		private class ProbeControl : ControlBase
		{
		}

		[Fact]
		public void ScalingAControlScalesAChildWithItsFontOnce()
		{
			// A font of 10 scaled by 2 must give 20 for the control and for the child that takes
			// its font. Scaling the child a second time would give 40.
			using (var control = new ProbeControl { Font = new Font(FontFamily.GenericSansSerif, 10f) })
			{
				var child = new System.Windows.Forms.Label();
				control.Controls.Add(child);
				control.Scale(new SizeF(2f, 2f));
				Assert.Equal(20f, control.Font.Size, 1);
				Assert.Equal(20f, child.Font.Size, 1);
			}
		}

		// ---- ListView: its rows ----

		[Fact]
		public void RowsMadeFromCellsCompareByTheirCells()
		{
			var first = new MelveLor.Forms.ListViewItem("a", "b");
			// Rows compare cell by cell: ("a", "b") comes before ("a", "c") on the second cell,
			// and equal cells give 0.
			Assert.True(first.CompareTo(new MelveLor.Forms.ListViewItem("a", "c")) < 0);
			Assert.Equal(0, first.CompareTo(new MelveLor.Forms.ListViewItem("a", "b")));
		}

		[Fact]
		public void RowSetThroughItsKeyTakesTheOldRowsPlace()
		{
			using (var list = new MelveLor.Forms.ListView())
			{
				list.Items.Add("k", new MelveLor.Forms.ListViewItem("old"));
				var row = new MelveLor.Forms.ListViewItem("new");
				// Setting a row through its key puts the new row at the old row's index 0. An edit
				// of its cells then shows through the list, and removing by key empties the list.
				list.Items["k"] = row;
				Assert.Same(row, list.Items[0]);
				row.SubItems[0] = "changed";
				Assert.Equal("changed", list.Items[0].SubItems[0]);
				list.Items.Remove("k");
				Assert.Equal(0, list.Items.Count);
			}
		}
	}

	/// <summary>
	/// The input pads and a VarIn's edit field on the items of the loaded test project, keys given
	/// as the pads' buttons send them.
	/// </summary>
	[Collection("Runtime")]
	public class PadJobTests
	{
		/// <summary>
		/// The shared runtime fixture; every use of a control goes through F.Run on its thread.
		/// </summary>
		private readonly RuntimeFixture F;

		public PadJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		/// <summary>Shows the pad for a plain text field, clicks its buttons and gives the field's text.</summary>
		private string EnterOnPad(Func<Form> create, Action<Form, Control> show, params string[] buttons)
		{
			// Everything runs on the fixture's thread. The field starts as "0", the pad's buttons
			// are clicked by their control names, and the field's text is read before both forms
			// are disposed.
			return F.Run(() =>
			{
				using (var form = new Form())
				using (Form pad = create())
				{
					var field = new TextBox { Text = "0" };
					form.Controls.Add(field);
					form.Show();
					show(pad, field);
					Application.DoEvents();
					foreach (string button in buttons)
						FormsRulesTests.Click(pad.Controls[button]);
					return field.Text;
				}
			});
		}

		[Fact]
		public void HexPadGivesAPlainFieldAValueAboveZero()
		{
			// Clicking "cmd5" then "cmdEnter" must turn the field's "0" into "5".
			Assert.Equal("5", EnterOnPad(() => new HexPad(), (pad, field) => ((HexPad)pad).Show(field, TouchKeyboardPosition.AtControl), "cmd5", "cmdEnter"));
		}

		[Fact]
		public void SmallNumPadGivesAPlainFieldAValueAboveZero()
		{
			Assert.Equal("5", EnterOnPad(() => new FNumPad320x240(), (pad, field) => ((FNumPad320x240)pad).Show(field, TouchKeyboardPosition.AtControl), "cmd5", "cmdEnter"));
		}

		[Fact]
		public void MinusOnANegativeValueShowsThePositiveValueItGives()
		{
			Form form = F.Run(() => ProjectForms.Show("Main") ? ProjectForms.ActiveForm : null);
			try
			{
				// The VarIn's first child control is the NumEdit used for typing.
				VarIn input = F.Run(() => (VarIn)form.Controls["vinCounter"]);
				var edit = F.Run(() => (NumEdit)input.Controls[0]);
				F.Run(() => input.VWItem.Value = (short)-5);
				Assert.True(F.WaitFor(() => edit.Text == "-5"), "VarIn shows " + F.Run(() => edit.Text));
				F.Run(() =>
				{
					edit.Focus();
					Application.DoEvents();
					// the caret after the digits, as a click there puts it
					edit.Select(edit.Text.Length, 0);
					// With the caret after "-5", a minus must flip the sign, so the field shows
					// "5" and the editable value becomes the short 5.
					edit.SendKey('-');
					Application.DoEvents();
				});
				Assert.Equal("5", F.Run(() => edit.Text));
				Assert.Equal((short)5, F.Run(() => input.VWItem.EditableValue));
				// with the whole value selected, as a click selects it, "-7" replaces it
				F.Run(() =>
				{
					edit.SelectAll();
					edit.SendKey('-');
					Application.DoEvents();
					edit.SendKey('7');
					Application.DoEvents();
				});
				// With all selected, the minus starts a new entry and 7 follows it, giving "-7".
				Assert.Equal("-7", F.Run(() => edit.Text));
			}
			finally
			{
				F.Run(() => ProjectForms.Close("Main"));
			}
		}
	}
}
