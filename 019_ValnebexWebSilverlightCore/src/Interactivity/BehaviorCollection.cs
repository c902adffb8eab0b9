/*
 * Keeps every Behavior in the collection attached to the collection's own associated object. Items
 * added while the collection is attached are attached at once, and removed items are detached only
 * if they were attached. Attaching or detaching the collection does the same to every item.
 */
using System.Diagnostics.CodeAnalysis;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
	public sealed class BehaviorCollection : AttachableCollection<Behavior>
	{
		internal BehaviorCollection()
		{
		}

		internal override void ItemAdded(Behavior item)
		{
			if (AssociatedObject != null)
			{
				item.Attach(AssociatedObject);
			}
		}

		internal override void ItemRemoved(Behavior item)
		{
			if (((IAttachedObject) item).AssociatedObject != null)
			{
				item.Detach();
			}
		}

		protected override void OnAttached()
		{
			foreach (Behavior item in this)
			{
				item.Attach(AssociatedObject);
			}
		}

		protected override void OnDetaching()
		{
			foreach (Behavior item in this)
			{
				item.Detach();
			}
		}
	}
}
