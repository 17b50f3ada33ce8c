namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// プラグインのインターフェースです。
    /// </summary>
    public interface IBuildPlugIn : Keyence.AC.Ide.Base.IBasePlugIn
    {
        /// <summary>
        /// プラグインを初期化します。
        /// </summary>
        /// <param name="host">プラグインが接続されているホスト</param>
        /// <returns>初期化された場合はTrue、初期化できない場合はFalse</returns>
        bool Initialize(IBuildPlugInHost host);

        /// <summary>
        /// ビルド開始時を通知する
        /// </summary>
        bool Build();
    }
}
