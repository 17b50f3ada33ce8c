using System;

namespace Keyence.AC.Ide.Core
{
    /// <summary>
    /// Builder parameters to call build plug-in.
    /// </summary>
    public struct BuildParameter
    {
        private String _displayName;
        private String _task;
        private String _buildTarget;
        private String _buildOption;

        /// <summary>
        /// Get or Set the display name.
        /// </summary>
        public String DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        /// <summary>
        /// Get or Set the task.
        /// </summary>
        public String Task
        {
            get { return _task; }
            set { _task = value; }
        }
        /// <summary>
        /// Get or Set the build target.
        /// </summary>
        public String BuildTarget
        {
            get { return _buildTarget; }
            set { _buildTarget = value; }
        }
        /// <summary>
        /// Get or Set the build option.
        /// </summary>
        public String BuildOption
        {
            get { return _buildOption; }
            set { _buildOption = value; }
        }

        #region Object Override

        /// <summary>
        /// Test to equal the current instance and specified object.
        /// </summary>
        /// <param name="obj">A object to be compared to the current instance.</param>
        /// <returns>True to be equal.</returns>
        public override bool Equals(object obj)
        {
            // Fields compare with ordinal String.Equals, so case matters and a null field equals
            // only another null; an object of any other type is never equal.
            if (obj is BuildParameter
                && String.Equals(_displayName, ((BuildParameter)obj)._displayName)
                && String.Equals(_task, ((BuildParameter)obj)._task)
                && String.Equals(_buildTarget, ((BuildParameter)obj)._buildTarget)
                && String.Equals(_buildOption, ((BuildParameter)obj)._buildOption))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Null fields add nothing, so the default value, with all four fields null, hashes to
            // 0. XOR ignores which field holds a string, so equal instances always hash alike, but
            // swapping values between fields gives the same hash.
            int hashCode = 0;
            if (_displayName != null)
            {
                hashCode ^= _displayName.GetHashCode();
            }
            if (_task != null)
            {
                hashCode ^= _task.GetHashCode();
            }
            if (_buildTarget != null)
            {
                hashCode ^= _buildTarget.GetHashCode();
            }
            if (_buildOption != null)
            {
                hashCode ^= _buildOption.GetHashCode();
            }
            return hashCode;
        }

        #endregion

        #region Operator Definitions

        /// <summary>
        /// Equalize operator ( == )
        /// </summary>
        /// <param name="data1">The first object to be compared.</param>
        /// <param name="data2">The second object to be compared.</param>
        public static bool operator ==(BuildParameter data1, BuildParameter data2)
        {
            // Goes through Equals, so == and Equals never disagree; the argument is boxed on each
            // call.
            return data1.Equals(data2);
        }
        /// <summary>
        /// Inequalize operator ( != )
        /// </summary>
        /// <param name="data1">The first object to be compared.</param>
        /// <param name="data2">The second object to be compared.</param>
        public static bool operator !=(BuildParameter data1, BuildParameter data2)
        {
            return !(data1 == data2);
        }
        #endregion
    }
}
