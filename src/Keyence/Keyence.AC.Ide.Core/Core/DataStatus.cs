using System;

namespace Keyence.AC.Ide.Core
{
	/// <summary>
	/// Data status which plug-in reported to Ide core.
	/// </summary>
	public struct DataStatus
	{
		private bool _loaded;
		private bool _dirty;

		/// <summary>
		/// Get or Set the data loaded flag.
		/// </summary>
		public bool Loaded
		{
			get { return _loaded; }
			set { _loaded = value; }
		}
		/// <summary>
		/// Get or Set the data dirty flag.
		/// </summary>
		public bool Dirty
		{
			get { return _dirty; }
			set { _dirty = value; }
		}

		#region Object Override

		/// <summary>
		/// Test to equal the current instance and specified object.
		/// </summary>
		/// <param name="obj">A object to be compared to the current instance.</param>
		/// <returns>True to be equal.</returns>
		public override bool Equals(object obj)
		{
			if (obj is DataStatus)
			{
				if (this.GetHashCode() == obj.GetHashCode())	// compare hash code
				{
					return true;
				}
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

			//	[  f  -  b  -  b  ]
			//	  dirty  loaded
			//	             |
			//	         reserved
			if (Loaded)
			{
				hashCode |= 0x01;
			}
			if (Dirty)
			{
				hashCode |= 0x02;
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
		public static bool operator ==(DataStatus data1, DataStatus data2)
		{
			return data1.GetHashCode() == data2.GetHashCode();
		}

		/// <summary>
		/// Inequal operator ( != )
		/// </summary>
		/// <param name="data1">A object to be compared.</param>
		/// <param name="data2">A object to be compared.</param>
		/// <returns>True if data1 is not equal to data2.</returns>
		public static bool operator !=(DataStatus data1, DataStatus data2)
		{
			return data1.GetHashCode() != data2.GetHashCode();
		}
		#endregion
	}
}
