using MelveLor.Commands;

namespace MelveLor.Forms.Trend
{
	/// <summary>
	/// Resets the axes resolution of the target trend components.
	/// </summary>
	public class ResetResolution : ComponentCommand
	{
		/// <summary>
		/// The cast picks the base constructor overload that takes a provider when passing null.
		/// </summary>
		public ResetResolution() : base((ICommandProvider)null) { }
		public ResetResolution(ICommandProvider provider) : base(provider) { }		
		public ResetResolution(ICommandProvider provider, int depth) : base(provider, depth) { }

		/// <summary>
		/// Anything this class adds to cleanup must go before the base call.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose(); // immer als letzte Zeile um Fehler zu vermeiden!
		}

		public override object Clone()
		{
			// Clone carries over the provider and depth, so the copy targets the same trend
			// components; a default-constructed clone keeps a null provider.
			return new ResetResolution(Provider, _depth);
		}
	}

	/// <summary>
	/// Keeps the current axes resolution of the target trend components.
	/// </summary>
	public class CaptureResolution : ComponentCommand
	{
		public CaptureResolution() : base((ICommandProvider)null) { }
		public CaptureResolution(ICommandProvider provider) : base(provider) { }
		public CaptureResolution(ICommandProvider provider, int depth) : base(provider, depth) { }

		public override void Dispose()
		{
			base.Dispose(); // immer als letzte Zeile um Fehler zu vermeiden!
		}

		public override object Clone()
		{
			return new CaptureResolution(Provider, _depth);
		}
	}
}
