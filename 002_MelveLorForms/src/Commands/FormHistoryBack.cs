/*
 * Defines a command that steps back to the form last recorded in the form history, plus its
 * designer type converter. The converter serializes an instance as a call to the (FormChangeModes,
 * int) constructor, passing the change mode and the inherited Depth. Execute forwards the stored
 * mode to ProjectForms.Back, which decides how the switch is made. Clone rebuilds the command from
 * the same two values, so a copy behaves like the original.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms.Commands
{
    internal class FormHistoryBackCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destinationType
        )
        {
            // Returning true here is what lets the designer request an InstanceDescriptor from
            // ConvertTo below.
            if (destinationType == typeof (InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType
        )
        {
            if (
                (destinationType == typeof (InstanceDescriptor))
                && (value is FormHistoryBack)
            )
            {
                var p = (FormHistoryBack) value;
                ConstructorInfo constr;


                // The parameter types must match the two-argument constructor exactly. If they
                // drift apart, GetConstructor returns null and serialization falls back to the
                // base converter.
                constr = value.GetType().GetConstructor(new Type[] {typeof (FormChangeModes), typeof (int)});
                if (constr != null)
                {
                    // The values go in the same order as the constructor parameters: mode first,
                    // then depth.
                    return new InstanceDescriptor(constr, new object[] {p.FormChangeMode, p.Depth});
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [
        TypeConverterAttribute(typeof (FormHistoryBackCommandConverter)),
        Description("Zeigt das letzte in der Formularhistorie vermerkte Formular an")
    ]
    public class FormHistoryBack : MelveLor.Commands.Command
    {
        /// <summary>
        /// Set only through the constructors or the FormChangeMode property, and read by Execute
        /// and Clone.
        /// </summary>
        private FormChangeModes _changeMode;

        public FormHistoryBack()
        {
        }

        public FormHistoryBack(FormChangeModes changeMode)
        {
            _changeMode = changeMode;
        }

        public FormHistoryBack(FormChangeModes changeMode, int depth)
        {
            _changeMode = changeMode;
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            // The mode is passed on unchanged; this command does not interpret it.
            ProjectForms.Back(_changeMode);
        }

        [DefaultValue(FormChangeModes.ShowNew)]
        [Description("ShowNew: Legt das neue Formular über das Aktuelle\nShowNewCloseActive: Schließt das aktuelle Formular, nachdem das neue Formular angezeigt wird\nShowNewHideActive: Schaltet das aktuelle Formular unsichtbar, nachdem das neue Formular angezeigt wird")]
        public FormChangeModes FormChangeMode
        {
            get { return _changeMode; }
            set { _changeMode = value; }
        }


        public override object Clone()
        {
            // Goes through the FormChangeMode property, which returns the same field that Execute
            // uses.
            return new FormHistoryBack(FormChangeMode, _depth);
        }
    }
}
