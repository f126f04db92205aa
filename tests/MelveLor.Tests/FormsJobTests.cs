using System.Windows.Forms;
using MelveLor.Forms;
using MelveLor.Forms.Commands;
using MelveLor.Forms.Trend;
using MelveLor.Services;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// The project form "Main" (Main.sfc, registered in Test.Gui.config): a VarOut and a VarIn on
	/// PLC.Counter; and commands as buttons and event agents run them.
	/// </summary>
	[Collection("Runtime")]
	public class FormsJobTests
	{
		private readonly RuntimeFixture F;

		public FormsJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		[Fact]
		public void SmartFormShowsInItsVarOutWhatItsVarInEnters()
		{
			Form form = F.Run(() => ProjectForms.Show("Main") ? ProjectForms.ActiveForm : null);
			try
			{
				Assert.IsType<SmartForm>(form);
				VarOut output = F.Run(() => (VarOut)form.Controls["vouCounter"]);
				VarIn input = F.Run(() => (VarIn)form.Controls["vinCounter"]);
				F.Run(() => input.VWItem.Value = 17);
				Assert.True(F.WaitFor(() => output.Text == "17"), "VarOut shows " + F.Run(() => output.Text));
				Assert.Equal("Speed", F.Run(() => ((MelveLor.Forms.Label)form.Controls["lblCounter"]).Text));
			}
			finally
			{
				F.Run(() => ProjectForms.Close("Main"));
			}
		}

		[Fact]
		public void AClosedTrendChartLeavesTheDefaultFontToTheOtherControls()
		{
			// the curve's value scale hands its unit text the inherited font, which closing the chart
			// must not dispose
			F.Run(() =>
			{
				using (var form = new Form())
				{
					var chart = new TrendChart { Size = new System.Drawing.Size(640, 400) };
					chart.Curves.Add(new TrendCurve { Trend = "Temp" });
					form.Controls.Add(chart);
					form.Show();
				}
			});
			Assert.True(F.Run(() => new System.Windows.Forms.Label().Font.Height) > 0);
		}

		[Fact]
		public void SetVariableCommandWritesTheItem()
		{
			// a fixed value, read back from the driver past the item's cache
			F.Run(() => new SetVariable("PLC.Counter", "5").Execute());
			Assert.Equal((short)5, F.Run(() => AppService.VWGet("PLC.Counter", true)));
			// "@" names the item whose value is copied
			F.Run(() => { new SetVariable("PLC.Setpoint", "9").Execute(); new SetVariable("PLC.Counter", "@PLC.Setpoint").Execute(); });
			Assert.Equal((short)9, F.Run(() => AppService.VWGet("PLC.Counter", true)));
		}

		[Fact]
		public void ShowMessageboxFindsItsTextIDAsTheControlsDo()
		{
			// the box is modal and shown on this thread, whose timer reads its caption and closes it;
			// the runtime's dialog closer leaves the forms of other threads alone
			string caption = null;
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
					if (form.Modal && !form.InvokeRequired)
					{
						caption = form.Text;
						form.Close();
						break;
					}
			};
			timer.Start();
			try
			{
				new ShowMessagebox("@Main.Speed", "@Main.Speed").Execute();
			}
			finally
			{
				timer.Dispose();
			}
			Assert.Equal("Speed", caption);
		}

		[Fact]
		public void ABindingToADottedPropertyStaysOnItsOwnerWhenTheControlIsLoadedAgain()
		{
			// "Border.Width" binds the border's width, not the control's, also after a second
			// BeginInit/EndInit has unbound and bound it again
			F.Run(() => new SetVariable("PLC.Setpoint", "3").Execute());
			VarOut control = F.Run(() =>
			{
				var c = new VarOut();
				c.BeginInit();
				c.PropertyBindings.Add(new VWItemBinding("Border.Width", "PLC.Setpoint"));
				c.EndInit();
				c.BeginInit();
				c.EndInit();
				return c;
			});
			try
			{
				int width = F.Run(() => control.Width);
				F.Run(() => new SetVariable("PLC.Setpoint", "4").Execute());
				Assert.True(F.WaitFor(() => control.Border.Width == 4), "Border.Width is " + F.Run(() => control.Border.Width));
				Assert.Equal(width, F.Run(() => control.Width));
			}
			finally
			{
				F.Run(() => control.Dispose());
			}
		}

		[Fact]
		public void ADigitTypedIntoADateTimeInReachesItsItemWithTheKeystroke()
		{
			// the focused DateTimeIn selects its day field; a typed 3 makes day 17 into 3 ("73" is over
			// 31), and the item gets that date, not the one from before the keystroke
			var form = F.Run(() => new Form());
			DateTimeIn input = F.Run(() =>
			{
				var d = new DateTimeIn { Top = 40 };
				d.BeginInit();
				d.VWItem.Name = "PLC.Message";
				d.EndInit();
				form.Controls.Add(new Button());
				form.Controls.Add(d);
				form.Show();
				d.VWItem.Value = new System.DateTime(2024, 5, 17, 10, 0, 0);
				form.Activate();
				return d;
			});
			try
			{
				Assert.True(F.WaitFor(() => Form.ActiveForm == form && input.Value.Day == 17));
				F.Run(() => { input.Refresh(); input.Focus(); SendKeys.Send("3"); });
				Assert.True(F.WaitFor(() => input.EditableValue.Day == 3), "the key did not reach the control");
				Assert.Equal(new System.DateTime(2024, 5, 3, 10, 0, 0), F.Run(() => System.Convert.ToDateTime(input.VWItem.Value)));
			}
			finally
			{
				F.Run(() => form.Dispose());
			}
		}

		[Fact]
		public void ADateTimeInWritesTheValueItsVerifyEditValueHandlerGives()
		{
			// confirming hands the handler's value to the item as well as to the control
			DateTimeIn input = F.Run(() =>
			{
				var d = new DateTimeIn();
				d.BeginInit();
				d.VWItem.Name = "PLC.Message";
				d.EndInit();
				d.VWItem.Value = new System.DateTime(2024, 5, 17, 10, 0, 0);
				d.VerifyEditValue += (s, e) => e.EditedValue = new System.DateTime(2024, 6, 1, 8, 0, 0);
				return d;
			});
			try
			{
				F.Run(() => input.StopEdit(true));
				Assert.Equal(new System.DateTime(2024, 6, 1, 8, 0, 0), F.Run(() => input.Value));
				Assert.Equal(new System.DateTime(2024, 6, 1, 8, 0, 0), F.Run(() => System.Convert.ToDateTime(input.VWItem.Value)));
			}
			finally
			{
				F.Run(() => input.Dispose());
			}
		}

		[Fact]
		public void AnXYGraphCurvePutInTheOldOnesPlaceTakesOverTheItems()
		{
			XYGraph graph = F.Run(() => new XYGraph());
			XYGraphCurve oldCurve = F.Run(() => new XYGraphCurve());
			XYGraphCurve newCurve = F.Run(() => new XYGraphCurve());
			try
			{
				F.Run(() =>
				{
					oldCurve.VWItemX.Name = "PLC.Counter";
					graph.Curves.Add(oldCurve);
					newCurve.VWItemX.Name = "PLC.Setpoint";
					graph.Curves[0] = newCurve;
				});
				Assert.False(F.Run(() => oldCurve.VWItemX.IsAttached));
				Assert.True(F.Run(() => newCurve.VWItemX.IsAttached));
			}
			finally
			{
				F.Run(() => { graph.Dispose(); oldCurve.Dispose(); });
			}
		}
	}
}
