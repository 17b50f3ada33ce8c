/*
 * A mutable holder for the details of saving a project: target path, extension, payload and
 * whether the user should pick the file. Each property only reads or writes its own backing field
 * with no checks, so unset values stay null or false.
 */
namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// プロジェクトファイルの情報
    /// </summary>
    /// <remarks>
    /// 情報を渡すための入れ物
    /// </remarks>
    public class ProjectSaveInfo
    {
        /// <summary>
        /// Stays null until assigned, and nothing keeps it consistent with TargetExtension, which
        /// is stored separately.
        /// </summary>
        private string _targetFilePath;
        /// <summary>
        /// 保存するファイル名を取得または設定する。
        /// </summary>
        public string TargetFilePath
        {
            get { return _targetFilePath; }
            set { _targetFilePath = value; }
        }

        private string _targetExtension;
        /// <summary>
        /// 保存するファイルの拡張子を取得または設定する
        /// </summary>
        public string TargetExtension
        {
            get { return _targetExtension; }
            set { _targetExtension = value; }
        }

        /// <summary>
        /// Typed as object, so whoever reads it must know the actual payload type and cast it.
        /// </summary>
        private object _rawData;
        /// <summary>
        /// 保存するファイルのデータを取得または設定する
        /// </summary>
        public object RawData
        {
            get { return _rawData; }
            set { _rawData = value; }
        }

        /// <summary>
        /// Defaults to false when never assigned.
        /// </summary>
        private bool _selectFile;
        /// <summary>
        /// ファイルを選択させるかどうかを取得または設定する
        /// </summary>
        public bool SelectFile
        {
            get { return _selectFile; }
            set { _selectFile = value; }
        }
    }

}
