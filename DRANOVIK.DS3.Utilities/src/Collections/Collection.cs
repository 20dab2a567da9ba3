using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace DRANOVIK.DS3.Utilities.Collections
{
	/// <summary>
	/// Stellt eine generisch typisierte Collection zur Verfügung.
	/// </summary>
	/// <typeparam name="T">Item-Typ</typeparam>
	public class Collection<T> : System.Collections.ObjectModel.Collection<T>
	{
		/// <summary>
		/// A null action throws on the first item. Changing the collection inside the action breaks
		/// the enumeration.
		/// </summary>
		public virtual void ForEach(Action<T> action)
		{
			foreach (T item in this)
			{
				action(item);
			}
		}
	}
}
