// Stand-in for the IDE base: the interface by which the IDE knows its core.
using System;

namespace Keyence.AC.Ide.Base
{
    /// <summary>
    /// Core of the IDE, as the IDE calls it.
    /// </summary>
    public interface IIdeCore
    {
        /// <summary>
        /// Hand the loaded plug-ins to the core.
        /// </summary>
        /// <param name="plugInInfoArray">The loaded plug-ins.</param>
        void SetPlugInInfoArray(BasePlugInInfo[] plugInInfoArray);

        /// <summary>
        /// Initialize the core and its plug-ins.
        /// </summary>
        /// <param name="ideBase">The IDE.</param>
        /// <returns>True when initialize success, otherwise false.</returns>
        bool Init(IdeBase ideBase);

        /// <summary>
        /// Execute a task on a project.
        /// </summary>
        /// <param name="execInfo">The task.</param>
        /// <returns>True when the task success, otherwise false.</returns>
        bool ExecuteTask(ExecuteInfo execInfo);
    }
}
