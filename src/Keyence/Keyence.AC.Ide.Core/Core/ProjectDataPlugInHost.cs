/*
 * Keeps the undo/redo history and dirty state for project-data plug-ins. Plug-ins open a
 * transaction, register changes and close it. The outermost close pushes the collected operations
 * as one undo step and empties the redo stack. Undo and redo hand operations back to their owners
 * while a running flag turns new transactions and registrations into no-ops.
 */
using System;
using System.Collections.Generic;

using System.Collections;

namespace Keyence.AC.Ide.Core
{
    class ProjectDataPlugInHost : IProjectDataPlugInHost
    {
        #region Member fields

        private const int DEFAULT_MAX_TRANSACTION_COUNT = Int32.MaxValue;

        Stack<List<DataOperation>> _undoStack = new Stack<List<DataOperation>>();
        Stack<List<DataOperation>> _redoStack = new Stack<List<DataOperation>>();
        int _maxTransactionCount = DEFAULT_MAX_TRANSACTION_COUNT;

        private int _transactionNo;

        private List<DataOperation> _oneTransactionOperationList;
        /// <summary>
        /// This is the nesting depth. Only the outermost start creates the list, and only the
        /// matching outermost end commits it.
        /// </summary>
        private int _openTransactionCount;

        private Boolean _undoRedoOperationRunning = false;

        private int _dirtyCount = 0;
        private String _currentTargetExtension;
        private String _currentTargetFilePath;

        #endregion

        #region Events

        internal event EventHandler<UndoListEventArgs> UndoListChanged;
        #endregion

        #region Current target

        public String CurrentTargetFilePath
        {
            get { return _currentTargetFilePath; }
            internal set { _currentTargetFilePath = value; }
        }

        public String CurrentTargetExtension
        {
            get { return _currentTargetExtension; }
            internal set { _currentTargetExtension = value; }
        }
        #endregion

        public int MaxTransactionCount
        {
            get { return _maxTransactionCount; }
            set { _maxTransactionCount = value; }
        }

        #region Transaction methods

        public int StartTransaction(Object targetData, IProjectDataPlugIn dataOperator)
        {
            if (_undoRedoOperationRunning == true)
            {
                return ProjectDataPlugInInformation.InvalidTransaction;
            }

            if (_openTransactionCount == 0)
            {
                _oneTransactionOperationList = new List<DataOperation>();
            }
            _openTransactionCount++;
            _transactionNo++;

            return _transactionNo;
        }

        public void EndTransaction(int id)
        {
            if (_undoRedoOperationRunning == true || _oneTransactionOperationList == null)
                return;

            _openTransactionCount--;
            if (_openTransactionCount != 0)
            {
                return;
            }

            // A transaction that registered nothing leaves no undo step and keeps the redo stack.
            if (_oneTransactionOperationList.Count == 0)
            {
                _oneTransactionOperationList = null;	// recyle...
                return;
            }

            // A limit of zero or less records no undo step, yet the redo stack is still cleared.
            if (MaxTransactionCount > 0)
            {
                // A full stack keeps only its newest Max-1 steps before the push. For example,
                // with Max 3 and steps A, B, C (C on top), ToArray gives [C, B, A]. The loop
                // pushes B then C, and the new step D leaves B, C, D.
                if (_undoStack.Count >= MaxTransactionCount)
                {
                    List<DataOperation>[] temp = _undoStack.ToArray();
                    _undoStack = new Stack<List<DataOperation>>();
                    for (int i = MaxTransactionCount - 1; 0 < i; i--)
                    {
                        _undoStack.Push(temp[i - 1]);
                    }
                }

                _undoStack.Push(_oneTransactionOperationList);
            }
            _oneTransactionOperationList = null;	// recyle...

            _redoStack.Clear();

            FireUndoListChangedEvent();
        }

        /// <summary>
        /// Stamps the owning plug-in on the operation, which undo and redo call back later, and
        /// counts one unsaved change.
        /// </summary>
        public void RegisterDataOperation(DataOperation dataOperation, IProjectDataPlugIn dataOperator)
        {
            if (_undoRedoOperationRunning == true || _oneTransactionOperationList == null)
                return;
            dataOperation.DataPlugIn = dataOperator;
            _oneTransactionOperationList.Add(dataOperation);
            ++_dirtyCount;
        }

        /// <summary>
        /// Resets the stacks and numbering only; an open transaction and the dirty count are kept.
        /// </summary>
        public void ClearUndoList()
        {
            _undoStack.Clear();
            _redoStack.Clear();

            _transactionNo = 0;

            FireUndoListChangedEvent();
        }

        public bool RequestUndo()
        {
            if (!CanUndo())
            {
                return false;
            }

            NotifyUndoRedoEnd notifyUndoRedoEnd = new NotifyUndoRedoEnd();

            _undoRedoOperationRunning = true;

            List<DataOperation> store = _undoStack.Pop();
            // Operations are undone newest first. Each one lowers the dirty count, even one
            // without an owner.
            for (int i = store.Count - 1; 0 <= i; --i)
            {
                DataOperation data = store[i];
                if (data.DataPlugIn != null)
                {
                    data.DataPlugIn.UndoDataOperation(data);
                    notifyUndoRedoEnd.Add(data);
                }
                --_dirtyCount;
            }
            _redoStack.Push(store);

            _undoRedoOperationRunning = false;

            // The flag is already cleared here, so event handlers and the end notifications may
            // record new steps.
            FireUndoListChangedEvent();

            notifyUndoRedoEnd.NotifyUndo();

            return true;
        }

        public bool RequestRedo()
        {
            if (!CanRedo())
            {
                return false;
            }

            NotifyUndoRedoEnd notifyUndoRedoEnd = new NotifyUndoRedoEnd();

            _undoRedoOperationRunning = true;

            List<DataOperation> store = _redoStack.Pop();
            // Redo replays in registration order and raises the count again.
            foreach (DataOperation data in store)
            {
                if (data.DataPlugIn != null)
                {
                    data.DataPlugIn.RedoDataOperation(data);
                    notifyUndoRedoEnd.Add(data);
                }
                ++_dirtyCount;
            }
            _undoStack.Push(store);

            _undoRedoOperationRunning = false;

            FireUndoListChangedEvent();

            notifyUndoRedoEnd.NotifyRedo();

            return true;
        }

        public Boolean CanUndo()
        {
            return !_undoRedoOperationRunning && 0 < this._undoStack.Count;
        }

        public Boolean CanRedo()
        {
            return !_undoRedoOperationRunning && 0 < this._redoStack.Count;
        }

        public void IncrementDirtyCount()
        {
            ++_dirtyCount;
        }

        public void DecrementDirtyCount()
        {
            --_dirtyCount;
        }

        private void FireUndoListChangedEvent()
        {
            if (this.UndoListChanged != null)
            {
                UndoListChanged(this, new UndoListEventArgs(0 < _undoStack.Count, 0 < _redoStack.Count));
            }
        }

        public Boolean IsCurrentProjectDirty
        {
            // Any nonzero count is dirty. For example, saving zeroes the count and one undone
            // operation then makes it -1. A set extension without a path also counts as dirty.
            get { return _dirtyCount != 0 || (String.IsNullOrEmpty(this._currentTargetFilePath) & !String.IsNullOrEmpty(this._currentTargetExtension)); }
        }

        internal void ClearDirtyFlag()
        {
            _dirtyCount = 0;
        }
        #endregion
    }
}
