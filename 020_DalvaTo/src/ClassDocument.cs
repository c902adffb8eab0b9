using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DalvaTo;

namespace DalvaTo
{
	/// <summary>
	/// A document enumeration sequence that allows recursive walking of the document hierarchy.
	/// </summary> 
	internal class TreeItemRangeEnumerator0 : System.Collections.Generic.IEnumerator<CvnTreeItem>
	{
		#region Construction

		/// <summary>
		/// Constructs a TreeItemRangeEnumerator0 object.
		/// </summary>
        /// <param name="baseItem"> the node with children whose descendants we are to enumerate</param>
		public TreeItemRangeEnumerator0(CvnTreeItem baseItem)
		{
			// Only the children are walked from here, so the base item itself is never yielded.
			m_children = baseItem.Children.GetEnumerator();
		}

		#endregion

		#region IDispose members

		/// <summary>
		/// The IDisposable::Dispose() member function.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the resources held by the enumerator.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
			}
		}

		#endregion

		#region IEnumerator member functions

		/// <summary>
		/// The IEnumerator::Reset() member function.
		/// </summary>
		/// <return>void</return>
		public virtual void Reset()
		{
			// Dropping the nested walk before resetting the children makes the next pass start
			// again from the first child.
			m_childDescendants = null;
			m_onChild = false;
			m_children.Reset();
		}

		/// <summary>
		/// The IEnumerator::MoveNext() member function.
		/// </summary>
		/// <return>bool</return>
		public virtual bool MoveNext()
		{
			bool success;
			// The walk enters a child's descendants when it moves on from the child, so reading
			// Current never moves the walk.
			if (m_childDescendants == null && m_onChild)
			{
				m_childDescendants = new DalvaTo.TreeItemRangeEnumerator0(m_children.Current);
			}
			// An active descendant walk takes priority; only once it is exhausted does the walk
			// move on to the next sibling.
			if (m_childDescendants != null)
			{
				// move to next descendant of current child
				if (m_childDescendants.MoveNext())
				{
					return true;
				}
				else
				{
					// no more descendants of current child, so discard it
					m_childDescendants = null;
				}
			}

			// An item with no children yields nothing, since the first call returns false here.
			if (m_children.MoveNext())
			{
				// move to the next child
				success = true;
			}
			else
			{
				success = false;
			}
			m_onChild = success;

			return success;
		}
		#endregion

		#region Properties

		/// <summary>
		/// The IEnumerator::Current property.
		/// </summary>
		/// <value>The element in the collection at the current position of the enumerator.</value>
		public virtual CvnTreeItem Current
		{
			get
			{
				return GetCurrent();
			}
		}

		/// <summary>
		/// The Object::Current property (from 'System::Collections::IEnumerator').
		/// </summary>
		/// <value>The element in the collection at the current position of the enumerator.</value>
		Object System.Collections.IEnumerator.Current
		{
			get
			{
				return GetCurrent();
			}
		}
		#endregion

		#region Auxiliary private member functions

		/// <summary>
		/// Obtains the 'Current' element in the collection object.
		/// </summary>
		/// <return>The element in the collection at the current position of the enumerator.</return>
		private CvnTreeItem GetCurrent()
		{
			CvnTreeItem currentItem;

			if (m_childDescendants != null)
			{
				// currently living in the land of descendants
				currentItem = m_childDescendants.Current;
			}
			else
			{
				currentItem = m_children.Current;
			}

			return currentItem;
		}
		#endregion

		#region Member variables

		private System.Collections.Generic.IEnumerator<CvnTreeItem> m_children;
		private System.Collections.Generic.IEnumerator<CvnTreeItem> m_childDescendants;
		private bool m_onChild;

		#endregion
	}
	/// <summary>
	/// A document enumeration sequence that allows recursive walking of the document hierarchy.
	/// </summary>
	internal partial class TreeItemRangeEnumerator : System.Collections.Generic.IEnumerator<DalvaTo.CvnTreeItem>
	{
		#region Construction

		/// <summary>
		/// Constructs a TreeItemRangeEnumerator object.
		/// </summary>
        /// <param name="baseItem"> top-level item in range </param>
		public TreeItemRangeEnumerator(CvnTreeItem baseItem)
		{
			m_baseItem = baseItem;
			// Both enumerators null means the enumerator is positioned on the base item.
			m_children = null;
			m_childContentItems = null;
		}

		#endregion

		#region IDispose members

		/// <summary>
		/// The IDisposable::Dispose() member function.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the resources held by the enumerator.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
			}
		}

		#endregion

		#region IEnumerator member functions

		/// <summary>
		/// The IEnumerator::Reset() member function.
		/// </summary>
		/// <return>void</return>
		public virtual void Reset()
		{
			// Clearing both enumerators puts Current back on the base item.
			m_childContentItems = null;
			m_children = null;
		}
		#endregion

		#region Properties

		/// <summary>
		/// The IEnumerator::Current property.
		/// </summary>
		/// <value>The element in the collection at the current position of the enumerator.</value>
		public virtual CvnTreeItem Current
		{
			get
			{
				return GetCurrent();
			}
		}


		/// <summary>
		/// The IEnumerator::Current property (from 'System::Collections::IEnumerator').
		/// </summary>
		/// <value>The element in the collection at the current position of the enumerator.</value>
		Object System.Collections.IEnumerator.Current
		{
			get
			{
				return GetCurrent();
			}
		}
		#endregion

		#region Auxiliary private member functions

		/// <summary>
		/// Obtains the 'Current' element in the collection object.
		/// </summary>
		/// <return>The element in the collection at the current position of the enumerator.</return>
		private CvnTreeItem GetCurrent()
		{
			// While no content-item walk has been set up, Current is the base item itself, which
			// is why it comes first in the range.
			if (m_childContentItems == null)
			{
				return m_baseItem;
			}
			else
			{
				// base document has direct contents, so enumerate them in order
				return m_childContentItems.Current;
			}
		}
		#endregion

		#region Member variables

		private CvnTreeItem m_baseItem;
		private System.Collections.Generic.IEnumerator<CvnTreeItem> m_children;
		private System.Collections.Generic.IEnumerator<CvnTreeItem> m_childContentItems;

		#endregion
	}
} // namespace DalvaTo
