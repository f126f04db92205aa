/*
 * German text: the item sets the name of a printer form.
 */
namespace MelveLor.Forms.Printing
{
    class PrinterFormsCollectionItem_MemberDescriptions
    {
        public const string PrinterForm = "Legt den Namen des Druckerformulars fest";
    }
}
