namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// グループ化したプラグイン情報のインターフェースです
    /// </summary>
    public interface IPlugInGroupInfo
    {
        /// <summary>
        /// グループ名です
        /// </summary>
        string GroupName
        {
            get;
        }

        /// <summary>
        /// プロジェクトの種類です.
        /// </summary>
        string ProjectType
        {
            get;
        }

        /// <summary>
        /// 指定したPlugInInfoでグループ化できるかどうかを判別する。
        /// </summary>
        /// <param name="allPlugIns">選択したプラグインの配列。</param>
        /// <returns>グループ化したプラグイン情報の配列。</returns>
        Keyence.AC.Ide.Base.BasePlugInInfo[] SelectGroupPlugIn(Keyence.AC.Ide.Base.BasePlugInInfo[] allPlugIns);

        /// <summary>
        /// プロジェクトファイルの拡張子一覧を返します。
        /// </summary>
        /// <returns>プロジェクトファイルの拡張子一覧の配列</returns>
        string[] GetProjectFileExtensions();

        /// <summary>
        /// 任意のファイルを開けるかどうかを取得します。
        /// </summary>
        bool CanOpenAnyFile
        {
            get;
        }
    }
}
