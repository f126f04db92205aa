using MelveLor.Commands;

namespace MelveLor.Forms.Alarm
{
	/// <summary>
	/// Diese Aktion bzw. dieses KommandoObjekt ist dazu vorgesehen in einer Aktion oder in einem 
	/// Menuitem eingebunden zu werden. Es löst bei Auslösung eine Quittierung aller aktiven Alarme aus.
	/// </summary>
	public class AcknowledgeAllAlarms : ComponentCommand
	{
		/// <summary>
		/// Erstellt ein neues AcknowledgeAllAlarms-Objekt.
		/// </summary>
		public AcknowledgeAllAlarms()
			: base(null)
		{
		}

		/// <summary>
		/// Erstellt ein neues AcknowledgeAllAlarms-Objekt.
		/// </summary>
		public AcknowledgeAllAlarms(ICommandProvider provider)
			: base(provider)
		{
		}

		/// <summary>
		/// Erstellt ein neues AcknowledgeAllAlarms-Objekt.
		/// </summary>
		public AcknowledgeAllAlarms(ICommandProvider provider, int depth)
			: base(provider, depth)
		{
		}

		/// <summary>
		/// Gibt Speicherplatz frei
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Clone keeps the provider and depth, so the copy reaches the same command target at the
		/// same nesting level.
		/// </summary>
		public override object Clone()
		{
			// Uses the two-argument constructor so that neither value is lost in the copy.
			return new AcknowledgeAllAlarms(Provider, Depth);
		}
	}
}
