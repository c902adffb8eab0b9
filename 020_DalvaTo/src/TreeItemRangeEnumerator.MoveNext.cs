namespace DalvaTo
{
	internal partial class TreeItemRangeEnumerator
	{
		private bool m_started;

		/// <summary>
		/// The IEnumerator::MoveNext() member function: the base item first, then the range of
		/// each child in turn (pre-order).
		/// </summary>
		public virtual bool MoveNext()
		{
			if (!m_started)
			{
				m_started = true;
				return true;
			}
			if (m_children == null)
				m_children = m_baseItem.Children.GetEnumerator();
			for (;;)
			{
				if (m_childContentItems != null && m_childContentItems.MoveNext())
					return true;
				if (!m_children.MoveNext())
					return false;
				m_childContentItems = new TreeItemRangeEnumerator(m_children.Current);
			}
		}
	}
}
