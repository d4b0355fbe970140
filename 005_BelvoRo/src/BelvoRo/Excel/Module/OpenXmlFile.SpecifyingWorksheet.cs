/*
 * Holds the lock object Dispose takes so that disposal runs only once.
 */
namespace BelvoRo.Excel.Module
{
    partial class OpenXmlFile
    {
        private readonly object thisForLock = new object();
    }
}
