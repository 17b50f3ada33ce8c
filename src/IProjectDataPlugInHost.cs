namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// Host for project data plug-ins. Each StartTransaction call returns an ID that must be passed
    /// to EndTransaction.
    /// </summary>
    public interface IProjectDataPlugInHost
    {
        /// <summary>
        /// 現在開いているプロジェクトのファイルパスを返す。
        /// ない場合、null。
        /// </summary>
        string CurrentTargetFilePath
        {
            // Both this and CurrentTargetExtension are null with no project open, so callers must
            // check before use.
            get;
        }

        /// <summary>
        /// 現在開いているプロジェクトの拡張子を返す。
        /// ない場合、null。
        /// </summary>
        string CurrentTargetExtension
        {
            get;
        }

        /// <summary>
        /// Undo/Redoの記録をできる最大の個数。
        /// </summary>
        int MaxTransactionCount
        {
            // This is the only settable member here, so callers may change the Undo/Redo limit at
            // run time.
            get;
            set;
        }

        /// <summary>
        /// 「データの操作」をしはじめている事を通知する
        /// </summary>
        /// <param name="targetData">操作をしているデータ</param>
        /// <param name="dataOperator">操作をしているプラグイン</param>
        /// <returns>トランザクションのID</returns>
        int StartTransaction(object targetData, IProjectDataPlugIn dataOperator);

        /// <summary>
        /// 「データの操作」をしていた事を通知する。
        /// </summary>
        /// <param name="id">トランザクションのID</param>
        void EndTransaction(int id);

        /// <summary>
        /// 「データの操作」を通知する
        /// </summary>
        /// <param name="dataOperation">操作を通知するDataOperation</param>
        /// <param name="dataOperator">通知するプラグイン</param>
        void RegisterDataOperation(DataOperation dataOperation, IProjectDataPlugIn dataOperator);

        /// <summary>
        /// Undo領域をクリアします
        /// </summary>
        void ClearUndoList();

        /// <summary>
        /// Undoします
        /// </summary>
        /// <returns>Undoできるかどうか</returns>
        bool RequestUndo();

        /// <summary>
        /// Redoします
        /// </summary>
        /// <returns>Redoできるかどうか</returns>
        bool RequestRedo();

        /// <summary>
        /// Undoできるかどうか
        /// </summary>
        bool CanUndo();

        /// <summary>
        /// Redoできるかどうか
        /// </summary>
        bool CanRedo();

        /// <summary>
        /// ダーティカウントを増やす。
        /// </summary>
        void IncrementDirtyCount();

        /// <summary>
        /// ダーティカウントを減らす。
        /// </summary>
        void DecrementDirtyCount();

        /// <summary>
        /// 現在のプロジェクトが編集された状態かどうか
        /// </summary>
        bool IsCurrentProjectDirty
        {
            // There is no setter; the dirty state is driven by IncrementDirtyCount and
            // DecrementDirtyCount.
            get;
        }
    }
}
