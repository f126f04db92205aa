using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MelveLor.Forms.Commands;
using MelveLor.Forms.Printing;
using MelveLor.Forms.Printing.Commands;
using MelveLor.LanguageSwitching;
using MelveLor.Services;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// Printing on the printer, CUPS's PDF printer (set up by .ci/run as the README tells), whose
	/// pages land in ~/PDF and are read back with poppler's tools: the printer form "Report"
	/// (Report.sfc, registered in Test.Gui.config) with a text and a Variable on PLC.Counter, and
	/// the screen print; and what the printing rests on: the elements of a printer form that no
	/// form shows don't paint, and a table on a printer form gets its bounds and keeps its columns'
	/// captions over a language change.
	/// </summary>
	[Collection("Runtime")]
	public class PrintingJobTests
	{
		private readonly RuntimeFixture F;

		public PrintingJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		private static string PdfFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

		private static string[] PrintedPages() => Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf") : new string[0];

		/// <summary>
		/// What the tool prints for the page that the printer writes after the pages before; it
		/// is tried until it reads the page, which may still be being written. Null if none comes.
		/// </summary>
		private static string ReadPrintedPage(string[] before, string tool, string arguments)
		{
			for (Stopwatch clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 30000; Thread.Sleep(200))
			{
				string pdf = PrintedPages().Except(before).FirstOrDefault();
				if (pdf == null)
					continue;
				using (Process process = Process.Start(new ProcessStartInfo(tool, string.Format(arguments, pdf)) { UseShellExecute = false, RedirectStandardOutput = true }))
				{
					string output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					if (process.ExitCode == 0)
						return output;
				}
			}
			return null;
		}

		[Fact]
		public void PrintCommandPrintsThePrinterFormWithTheItemsValue()
		{
			F.Run(() => new SetVariable("PLC.Counter", "4711").Execute());
			Assert.True(F.WaitFor(() => Equals((short)4711, AppService.VWGet("PLC.Counter", true))));
			string[] before = PrintedPages();
			F.Run(() =>
			{
				var handler = new PrintHandler();
				handler.PrinterForms.Add(new PrinterFormsCollectionItem("Report"));
				// as a Print button runs its command
				new Print(handler).Execute();
			});
			string text = ReadPrintedPage(before, "pdftotext", "\"{0}\" -");
			Assert.NotNull(text);
			Assert.Contains("Counter report", text);
			Assert.Contains("4711", text);
		}

		[Fact]
		public void PrintScreenPrintsTheScreenAsItStands()
		{
			Form form = F.Run(() =>
			{
				var f = new Form { BackColor = Color.Red, StartPosition = FormStartPosition.Manual, Location = new Point(100, 100), Size = new Size(200, 150) };
				f.Show();
				f.Refresh();
				return f;
			});
			string prefix = Path.Combine(Path.GetTempPath(), "ScreenPrint" + Guid.NewGuid().ToString("N"));
			try
			{
				Rectangle client = F.Run(() => form.RectangleToScreen(form.ClientRectangle));
				string[] before = PrintedPages();
				F.Run(() => new PrintScreen().Execute());
				// the page's picture is the screen, pixel for pixel
				Assert.NotNull(ReadPrintedPage(before, "pdfimages", "-png \"{0}\" \"" + prefix + "\""));
				using (var screen = new Bitmap(prefix + "-000.png"))
					Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(client.X + client.Width / 2, client.Y + client.Height / 2).ToArgb());
			}
			finally
			{
				F.Run(() => form.Close());
				foreach (string file in Directory.GetFiles(Path.GetDirectoryName(prefix), Path.GetFileName(prefix) + "*"))
					File.Delete(file);
			}
		}

		private class CountingText : Text
		{
			public int Renders;

			public override void RenderOnPage(Graphics graphics, Rectangle bounds)
			{
				Renders++;
				base.RenderOnPage(graphics, bounds);
			}
		}

		[Fact]
		public void ElementPaintsOnlyOnAForm()
		{
			// Mono paints the elements of a printer form that no form shows, while they print on
			// another thread
			int[] renders = F.Run(() =>
			{
				using (var host = new Form())
				{
					var form = new PrinterForm();
					var text = new CountingText();
					form.Controls.Add(text);
					text.Refresh();
					int alone = text.Renders;
					host.Controls.Add(form);
					host.Show();
					text.Refresh();
					return new[] { alone, text.Renders };
				}
			});
			Assert.Equal(0, renders[0]);
			Assert.NotEqual(0, renders[1]);
		}

		[Fact]
		public void TableOnPrinterFormTakesItsWidthAndTheRestOfItsHeight()
		{
			// faults while the table is made and sized come out of its window messages
			var errors = new List<Exception>();
			ThreadExceptionEventHandler onError = (s, e) => errors.Add(e.Exception);
			F.Run(() => Application.ThreadException += onError);
			try
			{
				Rectangle[] bounds = F.Run(() =>
				{
					using (var form = new PrinterForm())
					{
						var table = new Table();
						form.Controls.Add(table);
						table.SetBounds(10, 130, 200, 100);
						return new[] { table.Bounds, new Rectangle(0, 130, form.Width, form.Height - 130), table.PageBounds, form.PageSettings.GetBounds() };
					}
				});
				Assert.Equal(bounds[1], bounds[0]);
				// a new form is its page's printable area, so the table spans the page's width (to
				// the pixel's rounding)
				Assert.InRange(bounds[2].Width, bounds[3].Width - 2, bounds[3].Width);
				Assert.Empty(errors);
			}
			finally
			{
				F.Run(() => Application.ThreadException -= onError);
			}
		}

		[Fact]
		public void TableColumnKeepsItsCaptionOverALanguageChange()
		{
			// a column's caption is looked up under the column's name, the same in each language
			Table table = F.Run(() =>
			{
				var t = new Table();
				t.Columns.Add(new TableColumn("Temp", 80, HorizontalAlignment.Left));
				return t;
			});
			string caption = F.Run(() => table.Columns[0].HeaderText);
			try
			{
				F.Run(() => LanguageManager.CurrentLCID = 1031);
			}
			finally
			{
				F.Run(() => LanguageManager.CurrentLCID = 1033);
			}
			Assert.Equal(caption, F.Run(() => table.Columns[0].HeaderText));
			F.Run(table.Dispose);
		}

		[Fact]
		public void TableRowTallerThanAPageStillEndsTheJob()
		{
			// the row fits neither the table's part of the first page nor a whole follow-up page;
			// it goes on the second page all the same, and the job ends there
			int pages = F.Run(() =>
			{
				using (var form = new PrinterForm())
				{
					var table = new Table { ItemHeight = 5000, Count = 1 };
					form.Controls.Add(table);
					table.SetBounds(10, 130, 200, 100);
					var document = form.CreatePrintDocument();
					document.PrintController = new System.Drawing.Printing.PreviewPrintController();
					int printed = 0;
					// a job that asks for more pages without end is stopped at the fifth
					document.PrintPage += (s, e) => { if (++printed == 5) e.HasMorePages = false; };
					document.Print();
					return printed;
				}
			});
			Assert.Equal(2, pages);
		}
	}
}
