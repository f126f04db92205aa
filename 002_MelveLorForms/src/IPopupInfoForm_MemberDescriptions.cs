/*
 * Holds German description texts for a popup information form that shows a default value, alias,
 * ItemID and limit data.
 */
namespace MelveLor.Forms
{
    ///<exclude />
    internal class IPopupInfoForm_MemberDescriptions
    {
        public const string DefaultValue = "Legt den dargestellten Ersatzwert fest";
        public const string ItemAlias = "Legt den dargestellten Alias fest";
        public const string ItemID = "Legt die dargestellte ItemID fest";
        public const string LimitColor = "Legt die Farbe für eine Grenzwertüberschreitung fest";
        /// <summary>
        /// Reports which limit was exceeded. LimitMin and LimitMax hold the two bounds.
        /// </summary>
        public const string LimitDirection = "Gibt an, welche Grenze überschritten wurde";
        public const string LimitMax = "Legt den oberen Grenzwert fest\n";
        public const string LimitMin = "Legt den unteren Grenzwert fest";
    }
}
