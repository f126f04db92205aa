/*
 * Defines a command that closes a named form, plus the type converter that lets the forms designer
 * write such a command back out as code. When the designer serializes a CloseForm, the converter
 * finds the (string, int) constructor by reflection. It returns an InstanceDescriptor holding
 * FormName and the inherited Depth, so the generated code rebuilds the object through that
 * constructor. At run time Execute hands the stored name to ProjectForms.Close, and Clone copies
 * the same two values into a new instance.
 */
using System;

using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace MelveLor.Forms.Commands
{
    internal class CloseFormCommandConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destinationType
        )
        {
            // Claiming InstanceDescriptor support makes the designer's code serializer ask
            // ConvertTo for a constructor call rather than writing each property separately.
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
                && (value is CloseForm)
            )
            {
                var p = (CloseForm) value;
                ConstructorInfo constr;

                // The lookup runs on the runtime type of value, so a subclass needs its own
                // (string, int) constructor; without one, the call falls through to the base
                // converter.
                constr = value.GetType().GetConstructor(new Type[] {typeof (string), typeof (int)});
                if (constr != null)
                {
                    // The argument order must follow the parameter list: the form name first, then
                    // the depth.
                    return new InstanceDescriptor(constr, new object[] {p.FormName, p.Depth});
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [
        TypeConverterAttribute(typeof (CloseFormCommandConverter)),
        Description("Versteckt oder entlädt das angegebene Formular")
    ]
    public class CloseForm : MelveLor.Commands.Command
    {
        /// <summary>
        /// Starts as an empty string to agree with the DefaultValue on FormName, so the designer
        /// treats an untouched command as holding the default.
        /// </summary>
        private string _formName = "";

        public CloseForm()
        {
        }

        public CloseForm(string formName)
        {
            _formName = formName;
        }

        public CloseForm(string formName, int depth)
        {
            _formName = formName;
            _depth = depth;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void Execute()
        {
            ProjectForms.Close(_formName);
        }


        [DefaultValue("")]
        [Editor(
            "MelveLor.Forms.Design.FormNameEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c",
            typeof (System.Drawing.Design.UITypeEditor))]
        [Description("Name des Formulars, das zu schließen ist\n")]
        public string FormName
        {
            get { return _formName; }
            set { _formName = value; }
        }


        public override object Clone()
        {
            return new CloseForm(_formName, _depth);
        }
    }
}
