using MelveLor.Commands;

namespace MelveLor.Forms.Alarm
{
	/// <summary>
	/// Diese Aktion bzw. dieses KommandoObjekt ist dazu vorgesehen in einer Aktion oder in einem 
	/// Menuitem eingebunden zu werden. Es löst bei Auslösung eine Quittierung eines selektierten Alarms aus.
	/// </summary>
	public class AcknowledgeSelectedAlarm : ComponentCommand
	{
		/// <summary>
		/// Erstellt ein neues AcknowledgeSelectedAlarm-Objekt.
		/// </summary>
		public AcknowledgeSelectedAlarm() : base(null)
		{
		}

		/// <summary>
		/// Erstellt ein neues AcknowledgeSelectedAlarm-Objekt.
		/// </summary>
		public AcknowledgeSelectedAlarm(ICommandProvider provider) : base(provider)
		{
		}

		/// <summary>
		/// Erstellt ein neues AcknowledgeSelectedAlarm-Objekt.
		/// </summary>
		public AcknowledgeSelectedAlarm(ICommandProvider provider, int depth) : base(provider, depth)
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
		/// same nesting level as this instance.
		/// </summary>
		public override object Clone()
		{
			// The parameterless constructor is not used here because it would drop the provider
			// and reset the depth.
			return new AcknowledgeSelectedAlarm(Provider, Depth);
		}
	}
}
