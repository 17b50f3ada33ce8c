/*
 * Collects the operations replayed during one undo or redo, grouped by the project-data plug-in
 * that owns them. Afterwards it tells each plug-in once that its part ended, passing its
 * operations as an array. The host calls Add while replaying, then NotifyUndo or NotifyRedo.
 */
using System;
using System.Collections.Generic;

namespace Keyence.AC.Ide.Core
{
    class NotifyUndoRedoEnd
    {
        Dictionary<ProjectDataPlugInReference, List<DataOperation>> _map = new Dictionary<ProjectDataPlugInReference, List<DataOperation>>();

        public void Add(DataOperation operation)
        {
            List<DataOperation> operations;

            // Two operations share an entry exactly when they carry the same plug-in instance.
            // Within an entry, order of adding is kept, which for an undo is the reverse of
            // registration.
            ProjectDataPlugInReference plugIn = new ProjectDataPlugInReference(operation.DataPlugIn);
            if (_map.TryGetValue(plugIn, out operations) == false)
            {
                operations = new List<DataOperation>();
                _map.Add(plugIn, operations);
            }
            operations.Add(operation);
        }

        public void NotifyUndo()
        {
            foreach (KeyValuePair<ProjectDataPlugInReference, List<DataOperation>> pair in _map)
            {
                pair.Key.PlugIn.EndUndoTransaction(pair.Value.ToArray());
            }
        }

        public void NotifyRedo()
        {
            foreach (KeyValuePair<ProjectDataPlugInReference, List<DataOperation>> pair in _map)
            {
                pair.Key.PlugIn.EndRedoTransaction(pair.Value.ToArray());
            }
        }

        class ProjectDataPlugInReference
        {
            IProjectDataPlugIn _plugIn;

            public IProjectDataPlugIn PlugIn
            {
                get { return _plugIn; }
            }

            public ProjectDataPlugInReference(IProjectDataPlugIn plugIn)
            {
                _plugIn = plugIn;
            }

            public override bool Equals(object obj)
            {
                ProjectDataPlugInReference r = obj as ProjectDataPlugInReference;
                if (r == null)
                    return false;

                return Object.ReferenceEquals(_plugIn, r._plugIn);
            }

            /// <summary>
            /// Every key hashes to 0, so the dictionary tells keys apart only through Equals, that
            /// is, by plug-in identity.
            /// </summary>
            public override int GetHashCode()
            {
                return 0;
            }
        }
    }
}
