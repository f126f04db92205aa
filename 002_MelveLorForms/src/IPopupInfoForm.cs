/*
 * A write-only interface. Implementers receive limit bounds, direction, color, default value,
 * alias and ID through setters, and their appearance through SetAppearance.
 */
namespace MelveLor.Forms
{
    public interface IPopupInfoForm
    {

        string LimitMax { set; }

        string LimitMin { set; }

        int LimitDirection { set; }

        System.Drawing.Color LimitColor { set; }

        string DefaultValue { set; }

        string ItemAlias { set; }

        string ItemID { set; }

        void SetAppearance(PopupInfoAppearanceEventArgs e);
    }
}
