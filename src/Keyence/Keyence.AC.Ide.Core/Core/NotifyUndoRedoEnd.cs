using System;
using System.Collections.Generic;

namespace Keyence.AC.Ide.Core
{
    class NotifyUndoRedoEnd
    {
        Dictionary<ProjectDataPlugInRefalece, List<DataOperation>> _map = new Dictionary<ProjectDataPlugInRefalece, List<DataOperation>>();

        public void Add(DataOperation operation)
        {
            List<DataOperation> solid;

            ProjectDataPlugInRefalece plugIn = new ProjectDataPlugInRefalece(operation.DataPlugIn);
            if (_map.TryGetValue(plugIn, out solid) == false)
            {
                solid = new List<DataOperation>();
                _map.Add(plugIn, solid);
            }
            solid.Add(operation);
        }

        public void NotifyUndo()
        {
            foreach (KeyValuePair<ProjectDataPlugInRefalece, List<DataOperation>> plus in _map)
            {
                plus.Key.Core.EndUndoTransaction(plus.Value.ToArray());
            }
        }

        public void NotifyRedo()
        {
            foreach (KeyValuePair<ProjectDataPlugInRefalece, List<DataOperation>> plus in _map)
            {
                plus.Key.Core.EndRedoTransaction(plus.Value.ToArray());
            }
        }

        class ProjectDataPlugInRefalece
        {
            IProjectDataPlugIn _core;

            public IProjectDataPlugIn Core
            {
                get { return _core; }
            }

            public ProjectDataPlugInRefalece(IProjectDataPlugIn core)
            {
                _core = core;
            }

            public override bool Equals(object obj)
            {
                ProjectDataPlugInRefalece r = obj as ProjectDataPlugInRefalece;
                if (r == null)
                    return false;

                return Object.ReferenceEquals(_core, r._core);
            }

            public override int GetHashCode()
            {
                return 0;
            }
        }
    }
}
