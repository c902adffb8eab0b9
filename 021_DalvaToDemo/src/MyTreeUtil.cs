/*
 * Walks a CvnTreeItem tree and prints what it finds to the console. GetDescendants yields items
 * depth first, each child before its own subtree, and does not yield the starting item itself.
 * TestTreeContents takes the controller's root and runs two TreeUtil.SearchTreeItem calls with
 * predicates. It then prints every descendant, every item from TreeUtil.GetTreeContentItems, and
 * those content items whose Name ends in "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalvaTo;

namespace DalvaToDemo {
	public class MyTreeUtil {

		/// <summary>
		/// Lazy recursion that walks the whole tree again on each enumeration: for root → A(A1), B
		/// it yields A, A1, B. A node whose Children is null ends that branch.
		/// </summary>
		public static IEnumerable<CvnTreeItem> GetDescendants(CvnTreeItem baseItem) {
			if(null!=baseItem.Children) {
				foreach(CvnTreeItem child in baseItem.Children) {
					yield return child;

					foreach(CvnTreeItem descendant in GetDescendants(child)) {
						yield return descendant;
					}
				}
			}
		}

		public static void TestTreeContents(CvnTreeController treeController) {
			CvnTreeItem root = treeController.RootItem;
			Console.WriteLine("TestTreeContents - RootItem:" + root.Name);
			string s = string.Empty;
			foreach(CvnTreeItem item in root.Children) {
				s += item.Name + "; ";
			}
			Console.WriteLine("--- Root Item Children: ");

			// The predicate matches any item that has a SecondaryID.
			TreeUtil.SearchTreeItem(root, delegate(CvnTreeItem item) {
				return (null!=item.SecondaryID);
			});

			// Matches only items whose DeviceAddress Equals this address built from fixed values.
			MqsDeviceAddress myDevAddr = new MqsDeviceAddress(new MqsSiteType(3u), new MqsSiteID(123, 321), MqsDeviceType.Camera, 7);
			TreeUtil.SearchTreeItem(root, delegate(CvnTreeItem item) {
				return myDevAddr.Equals(item.DeviceAddress);
			});


			{
				IEnumerable<CvnTreeItem> descendantItems = GetDescendants(root);

				Console.WriteLine("--- Tree Descendant Items:");
				foreach(CvnTreeItem item in descendantItems) {
					Type itemType = item.GetType();
					Console.WriteLine(String.Format("    ** Descendant Item [{0}]: {1}", itemType.Name, item.Name));
				}
			}

			{
				IEnumerable<CvnTreeItem> contentItems = TreeUtil.GetTreeContentItems(root);

				Console.WriteLine("--- Tree Content Items:");
				foreach(CvnTreeItem item in contentItems) {
					Type itemType = item.GetType();
					Console.WriteLine(String.Format("    ** Content Item [{0}]: {1}", itemType.Name, item.Name));
				}

				{
					// Keeps items whose name ends in "0": "Cam10" passes, "Cam11" does not. The
					// anonymous pair just carries the name next to its item.
					var filteredItems = contentItems.Select(item => new { item, nm = item.Name }).Where(d => d.nm.EndsWith("0")).Select(d => d.item);

					Console.WriteLine("--- Tree Filtered Items:");
					foreach(CvnTreeItem item in filteredItems) {
						Type itemType = item.GetType();
						Console.WriteLine(String.Format("    ** Filtered Item [{0}]: {1}", itemType.Name, item.Name));
					}
				}
			}

		}
	}


}
