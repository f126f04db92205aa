/*
 * A form base that forwards attach and detach requests to its direct child controls that implement
 * IVariableContainer. It also stores two mode settings that can be edited in the designer.
 * Detaching happens only while VariableDeactivationMode is Auto. In any other mode DetachItems
 * does nothing, so the children stay attached.
 */
namespace MelveLor.Forms {
	using System.Windows.Forms;
	using System.ComponentModel;

	public class BaseForm: Form, IVariableContainer, IVariableActivator {
		private VariableDeactivationModes _variableDeactivationMode;
		private VariableActivationMode _variableActivationMode;

		public BaseForm() : base() {
		}

		[Description("Legt fest, wann und wie die auf dem Formular verwendeten Prozessvariablen beim Variablenkern angemeldet werden")]
		[DefaultValue(VariableDeactivationModes.Auto)]
		[Category("MelveLor")]
		public VariableDeactivationModes VariableDeactivationMode {
			get  {
				return _variableDeactivationMode;
			}
			set  {
				_variableDeactivationMode = value;
			}
		}

		public virtual void AttachItems() {
			// Only the form's direct children are visited. Deeper controls are reached only
			// through whatever each child's own AttachItems does.
			foreach (Control c in Controls) {
				IVariableContainer variableContainer = c as IVariableContainer;
				if (variableContainer != null) {
					variableContainer.AttachItems();
				}
			}
		}

		/// <summary>
		/// Abmelden der Anzeigefunktionalität auf dem Formular der über das Formular an das VariableRouting angemeldeten Variablen.
		/// </summary>
		public virtual void DetachItems() {
			// In any mode other than Auto the whole call is skipped, so no child receives
			// DetachItems from here.
			if (_variableDeactivationMode == VariableDeactivationModes.Auto) {
				foreach (Control c in Controls) {
					IVariableContainer variableContainer = c as IVariableContainer;
					if (variableContainer != null) {
						variableContainer.DetachItems();
					}
				}
			}
		}

		[DefaultValue(VariableActivationMode.ActivateOnLoad)]
		[Category("MelveLor")]
		[Description("Legt fest, ob die Anmeldung der Variablen auf dem Formular beim Laden oder beim Anzeigen erfolgen soll")]
		public VariableActivationMode VariableActivationMode {
			get  {
				return _variableActivationMode;
			}
			set  {
				_variableActivationMode = value;
			}
		}
	} // end of class
}
