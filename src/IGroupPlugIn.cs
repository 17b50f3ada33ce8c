namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// プラグインのインターフェースです。
    /// </summary>
    public interface IGroupPlugIn : Keyence.AC.Ide.Base.IBasePlugIn
    {
        /// <summary>
        /// プラグインを初期化します。
        /// </summary>
        /// <param name="host">プラグインが接続されているホスト</param>
        bool Initialize(IGroupPlugInHost host);

        /// <summary>
        /// グループ情報を取得します。
        /// </summary>
        IPlugInGroupInfo GroupInfo
        {
            // Read-only; a plug-in signals a change by calling UpdateGroupInfo on its host.
            get;
        }
    }
}
