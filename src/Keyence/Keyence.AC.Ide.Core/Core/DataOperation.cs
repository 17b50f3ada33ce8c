using System;

namespace Keyence.AC.Ide.Core
{
	/// <summary>
	/// Data operation which plug-in reported to Ide core.
	/// </summary>
	public struct DataOperation
	{
		private String _id;
		private IProjectDataPlugIn _dataPlugIn;
		private Object _dataSource;
		private Object _operation;

		/// <summary>
		/// Get or Set ID.
		/// </summary>
		public String Id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Get or Set data source.
		/// </summary>
		public Object DataSource
		{
			get { return _dataSource; }
			set { _dataSource = value; }
		}
		/// <summary>
		/// Get or Set operation argument.
		/// </summary>
		public Object Operation
		{
			get { return _operation; }
			set { _operation = value; }
		}
		/// <summary>
		/// Get or Set the project data plug-in.
		/// This property is only for Ide core internal.
		/// </summary>
		public IProjectDataPlugIn DataPlugIn
		{
			get { return _dataPlugIn; }
			set { _dataPlugIn = value; }
		}

		#region Object Override

		/// <summary>
		/// Test to equal the current instance and specified object.
		/// </summary>
		/// <param name="obj">A object to be compared to the current instance.</param>
		/// <returns>True to be equal.</returns>
		public override bool Equals(object obj)
		{
			if (obj is DataOperation
				&& Object.Equals(_id, ((DataOperation)obj)._id)
				&& Object.Equals(_dataSource, ((DataOperation)obj)._dataSource)
				&& Object.Equals(_operation, ((DataOperation)obj)._operation))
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
			int hashCode = 0;
			if (_id != null)
			{
				hashCode ^= _id.GetHashCode();
			}
			if (_dataSource != null)
			{
				hashCode ^= _dataSource.GetHashCode();
			}
			if (_operation != null)
			{
				hashCode ^= _operation.GetHashCode();
			}
			return hashCode;
		}

		#endregion

		#region Operator Definitions

		/// <summary>
		/// Equal operator ( == )
		/// </summary>
		/// <param name="data1">A object to be compared.</param>
		/// <param name="data2">A object to be compared.</param>
		/// <returns>True if data1 is equal to data2.</returns>
		public static bool operator ==(DataOperation data1, DataOperation data2)
		{
			if (data1.Equals(data2))
				return true;
			return false;
		}

		/// <summary>
		/// Inequal operator ( != )
		/// </summary>
		/// <param name="data1">A object to be compared.</param>
		/// <param name="data2">A object to be compared.</param>
		/// <returns>True if data1 is not equal to data2.</returns>
		public static bool operator !=(DataOperation data1, DataOperation data2)
		{
            return !(data1 == data2);
        }
		#endregion
	}
}
