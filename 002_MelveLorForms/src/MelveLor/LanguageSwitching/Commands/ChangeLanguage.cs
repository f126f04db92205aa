/*
 * A command that, when executed, sets LanguageManager.CurrentLCID to a stored locale ID, with 1033
 * as the default. Its type converter lets the designer serialize an instance as a call to the
 * two-int constructor, with Language and the inherited Depth. Clone copies both values through the
 * same constructor.
 */
using System;
using MelveLor.Commands;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using MelveLor.LanguageSwitching;

namespace MelveLor.LanguageSwitching.Commands
{
    [TypeConverter(typeof(ChangeLanguageCommandConverter))]
    [Description("Stellt die Applikationssprache um")]
    public class ChangeLanguage : Command
    {
        /// <summary>
        /// 1033 is the Windows LCID for English (United States). It matches the DefaultValue on
        /// Language, so the designer treats it as unchanged.
        /// </summary>
        private int _lcid = 1033;

        public ChangeLanguage() { }

        /// <summary>
        /// Depth keeps its inherited default here; use the two-argument constructor to set it.
        /// </summary>
        public ChangeLanguage(int lcid)
        {
            _lcid = lcid;
        }

        public ChangeLanguage(int lcid, int depth)
        {
            _lcid = lcid;
            _depth = depth;
        }

        public override void Execute()
        {
            // The value is passed on without any check here.
            LanguageManager.CurrentLCID = _lcid;
        }

        [Description("Angabe der LCID der Sprache. Die LCID kann aus dem Tabellenkopf der entsprechenden Sprachspalte im Texteditor entnommen werden")]
        [DefaultValue(1033)]
        public int Language
        {
            get { return _lcid; }
            set { _lcid = value; }
        }

        public override object Clone()
        {
            return new ChangeLanguage(_lcid, _depth);
        }
    }
    
    internal class ChangeLanguageCommandConverter : ExpandableObjectConverter
    {      
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);            
        }
        
        /// <summary>
        /// The (int, int) constructor is looked up on the runtime type, so a subclass without it
        /// falls back to the base conversion. The argument order must stay language first, then
        /// depth.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is ChangeLanguage)
            {                
                ChangeLanguage command = (ChangeLanguage)value;
                Type type = value.GetType();
                ConstructorInfo ctor;
                ctor = type.GetConstructor(new Type[] { typeof(int), typeof(int) });
                if (ctor != null)
                {                   
                    ConstructorInfo inv = ctor;
                    return new InstanceDescriptor(inv, new object[] { command.Language , command.Depth });
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);            
        }
    }
}
