namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// プロジェクトデータの取り扱いに関するPlugInが実装するインターフェース。
    /// </summary>
    public interface IProjectDataPlugIn : Keyence.AC.Ide.Base.IBasePlugIn
    {
        /// <summary>
        /// 現在のプロジェクトデータを取得する。
        /// </summary>
        object CurrentProjectRawData
        {
            // Typed as object, as is the targetData passed to StartTransaction, so the host
            // handles project data as an opaque value.
            get;
        }

        /// <summary>
        /// プロジェクトを閉じることができるかどうか。
        /// </summary>
        bool CanCloseProject
        {
            // Separate from CloseCurrentProject, which returns its own bool, so a host can ask
            // before closing and still see the close itself fail.
            get;
        }

        /// <summary>
        /// プラグインを初期化します。
        /// </summary>
        /// <param name="host">プラグインが接続されているホスト</param>
        /// <returns>初期化された場合はTrue、初期化できない場合はFalse</returns>
        bool Initialize(IProjectDataPlugInHost host);

        /// <summary>
        /// 逆操作を実行します。
        /// </summary>
        /// <param name="dataOperation">逆操作する情報</param>
        void UndoDataOperation(DataOperation dataOperation);

        /// <summary>
        /// 再処理を実行します。
        /// </summary>
        /// <param name="dataOperation">再処理をする情報</param>
        void RedoDataOperation(DataOperation dataOperation);

        /// <summary>
        /// プロジェクトデータを読み込みます。
        /// </summary>
        /// <param name="projectData">対象の情報。</param>
        /// <returns>読めた時
        /// True、読めなかった時False。</returns>
        bool LoadProjectData(ProjectData projectData);

        /// <summary>
        /// 現在のプロジェクトを閉じます。
        /// </summary>
        bool CloseCurrentProject();

        /// <summary>
        /// 新規プロジェクトが作られたことを通知します。
        /// </summary>
        /// <param name="newProject">作成したプロジェクトの情報</param>
        void SetCreatedNewProject(NewProjectCreatedInfo newProject);

        /// <summary>
        /// プロジェクトが開かれたことを通知します。
        /// </summary>
        /// <param name="openedProject">開いたプロジェクトの情報</param>
        void SetOpenedProject(OpenedProjectInfo openedProject);

        /// <summary>
        /// プロジェクトが保存されることを通知します。
        /// </summary>
        /// <param name="projectToSave">保存するプロジェクトの情報</param>
        void NotifyStartToSaveProject(ProjectSaveInfo projectToSave);

        /// <summary>
        /// プロジェクトが保存されたことを通知します。
        /// </summary>
        /// <param name="savedProject">保存したプロジェクトの情報</param>
        void SetSavedProject(ProjectSaveInfo savedProject);

        /// <summary>
        /// Undoのトランザクションが終了したことを通知します。
        /// </summary>
        /// <param name="operations">Undoした操作の配列</param>
        void EndUndoTransaction(DataOperation[] operations);

        /// <summary>
        /// Redoのトランザクションが終了したことを通知します。
        /// </summary>
        /// <param name="operations">Redoした操作の配列</param>
        void EndRedoTransaction(DataOperation[] operations);
    }
}
