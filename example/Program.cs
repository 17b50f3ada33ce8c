using System;

using Keyence.AC.Ide.Base;
using Keyence.AC.Ide.Core;
using Keyence.AC.Ide.TextPlugIn;

namespace Example
{
    /// <summary>
    /// Does the IDE's part: loads one plug-in, starts the core and executes the task its arguments name.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Arguments: the project file, then an optional group name.
        /// </summary>
        public static int Main(String[] args)
        {
            IdeBase ideBase = new IdeBase(new TextProjectPlugIn("Keyence.AC.Mdt", false, ".txt"));
            IIdeCore core = new IdeCore();
            core.SetPlugInInfoArray(ideBase.GetLoadedPlugIns());
            Boolean started = core.Init(ideBase);

            ExecuteInfo execInfo = new ExecuteInfo();
            execInfo.TargetProject = args.Length > 0 ? args[0] : null;
            execInfo.PlugInGroup = args.Length > 1 ? args[1] : null;
            Boolean result = started && core.ExecuteTask(execInfo);

            Console.WriteLine("ExecuteTask({0}): {1}", execInfo.TargetProject, result);
            return result ? 0 : 1;
        }
    }
}
