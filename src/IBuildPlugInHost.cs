namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// Host that a build plug-in calls to refresh its build parameters.
    /// </summary>
    public interface IBuildPlugInHost
    {
        /// <summary>
        /// ビルドパラメーター情報を更新する。
        /// </summary>
        /// <param name="plugIn">更新を要求するプラグイン</param>
        void UpdateBuildParameters(IBuildPlugIn plugIn);
    }
}
