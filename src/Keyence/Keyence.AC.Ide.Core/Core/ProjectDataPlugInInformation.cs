/*
 * Holds a private constant of -1 and exposes it through a read-only static property.
 */
namespace Keyence.AC.Ide.Core
{
    public static class ProjectDataPlugInInformation
    {
        #region Static

        private const int INVALID_TRANSACTION = -1;

        public static int InvalidTransaction
        {
            get { return INVALID_TRANSACTION; }
        }
        #endregion
    }
}
