/*
 * Event data holding whether undo and redo are available when the event is raised; both flags are
 * set once by the constructor and read through methods.
 */
using System;

namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// UndoList用のイベント処理引数クラス
    /// </summary>
    public class UndoListEventArgs: System.EventArgs
    {
        /// <summary>
        /// Only the constructor writes these, so every handler sees the same values.
        /// </summary>
        private bool _canUndo;
        private bool _canRedo;
        /// <summary>
        /// 新しいインスタンスを初期化する
        /// </summary>
        public UndoListEventArgs(bool canUndo, bool canRedo)
        {
            this._canUndo = canUndo;
            this._canRedo = canRedo;
        }

        /// <summary>
        /// Undoできるか
        /// </summary>
        public bool CanUndo()
        {
            return this._canUndo;
        }

        /// <summary>
        /// Redoできるか
        /// </summary>
        public bool CanRedo()
        {
            return this._canRedo;
        }
    }
}
