namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// グループプラグインのホストとなるインターフェース
    /// </summary>
    public interface IGroupPlugInHost
    {
        /// <summary>
        /// グループ情報を更新します。
        /// </summary>
        /// <param name="plugIn">更新を要求するプラグイン</param>
        void UpdateGroupInfo(IGroupPlugIn plugIn);
    }
}
