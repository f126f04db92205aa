/*
 * Synchronous or asynchronous transfer. Synchron is zero, the default.
 */
namespace MelveLor.Forms.Trend
{
    public enum TransferModes
    {
        Synchron,
        Asynchron
    }
}
