// Stand-in for the IDE base: the base interface of every plug-in.
namespace Keyence.AC.Ide.Base
{
    /// <summary>
    /// Base interface of the plug-ins that the IDE loads.
    /// </summary>
    public interface IBasePlugIn
    {
    }
}
