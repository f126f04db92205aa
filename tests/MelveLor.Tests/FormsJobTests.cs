using System.Windows.Forms;
using MelveLor.Forms;
using MelveLor.Forms.Commands;
using MelveLor.Services;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// The project form "Main" (Main.sfc, registered in Test.Gui.config): a VarOut and a VarIn on
	/// PLC.Counter; and a command as buttons and event agents run it.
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
		public void SetVariableCommandWritesTheItem()
		{
			// a fixed value, read back from the driver past the item's cache
			F.Run(() => new SetVariable("PLC.Counter", "5").Execute());
			Assert.Equal((short)5, F.Run(() => AppService.VWGet("PLC.Counter", true)));
			// "@" names the item whose value is copied
			F.Run(() => { new SetVariable("PLC.Setpoint", "9").Execute(); new SetVariable("PLC.Counter", "@PLC.Setpoint").Execute(); });
			Assert.Equal((short)9, F.Run(() => AppService.VWGet("PLC.Counter", true)));
		}
	}
}
