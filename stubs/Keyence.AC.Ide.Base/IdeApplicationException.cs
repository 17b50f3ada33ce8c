// Stand-in for the IDE base: the exception of the IDE application.
using System;

namespace Keyence.AC.Ide.Base
{
    /// <summary>
    /// Exception thrown by the IDE application.
    /// </summary>
    public class IdeApplicationException : Exception
    {
    }
}
