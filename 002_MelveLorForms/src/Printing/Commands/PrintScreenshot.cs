using System.ComponentModel;

using MelveLor.Commands;

namespace MelveLor.Forms.Printing.Commands
{
	/// <summary>
	/// Die Klasse stellt einen Befehl zur Verfügung, mit der die komplette
	/// Visualisierungsseite als Screenshot ausgedruckt werden kann
	/// </summary>
	[Description("")]
	public class PrintScreenshot : ComponentCommand
	{
		public PrintScreenshot():base(null){}
		public PrintScreenshot(ICommandProvider provider):base(provider){}
		public PrintScreenshot(ICommandProvider provider,int depth):base(provider,depth){}
		
		/// <summary>
		/// Clone passes only the provider and depth to the constructor, so the copy is bound to the
		/// same provider at the same depth.
		/// </summary>
		public override object Clone()
		{
			return new PrintScreenshot(this.Provider, this.Depth);
		}
	}
}
