/*
 * Wraps native tree-item pointers in managed classes. Each CvnXxxTreeItem constructor casts its
 * typed native pointer to CxTreeItem*, or to CqxDeviceItem* for the cluster device item, and hands
 * it to the base constructor. The subclasses differ mainly in type, and only the device item adds
 * queries, which it answers through Module1 calls on Module1.mup(this). CvnAskerPool keeps a
 * duplicate-free list of askers. CvnMapItemAsker holds a cluster listener, a native cluster
 * pointer and reply callbacks for map bitmap work. It fires the release-bitmap callback once per
 * reply and, when disposed, tears down the listener and the cluster pointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace DalvaTo
{
	#region ::TreeItem

	/// <summary>
	/// Nucleus tree's item.
	/// </summary>
	public class CvnNucleusTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		/// <summary>
		/// Callers must pass a pointer to a live CqxNucleusItem. It is cast to CxTreeItem* without
		/// a check and given to the base constructor, the same pattern each tree item below
		/// follows.
		/// </summary>
		internal unsafe CvnNucleusTreeItem( CqxNucleusItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Site tree's item.
	/// </summary>
	public class CvnSiteTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		internal unsafe CvnSiteTreeItem( CqxSiteItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Device tree's item.
	/// 디바이스의 정보에 접근 할 수 있다.
	/// </summary>
	public class CvnDeviceTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity

		/// <summary>
		/// Device Address를 반환한다.
		/// </summary>
		public unsafe MqsDeviceAddress DeviceAddress
		{
			get
			{
				// Passes Module1.mup(this) to Module1.mul and wraps the returned pointer in a new
				// MqsDeviceAddress on every read, so each get builds a fresh wrapper instead of
				// returning a stored one.
				s_QS_DeviceAddress* pDeviceAddress = Module1.mul(Module1.mup(this));
				return new MqsDeviceAddress(pDeviceAddress);
			}
		}
		#endregion

		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		internal unsafe CvnDeviceTreeItem( CqxDeviceItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method

		/// <summary>
		/// Device가 PTZ 인지 아닌지 여부를 반환한다.
		/// </summary>
		/// <returns>PTZ이면 true, PTZ가 아니면 false를 반환</returns>
		public unsafe bool IsPtz()
		{
			// This query and the other Is* queries are public even though they sit under a private
			// region. Each passes Module1.mup(this) to a different Module1 function and returns
			// its bool directly, with nothing cached between calls.
			return Module1.ouo(Module1.mup(this));
		}

		/// <summary>
		/// Viewing인지 아닌지 여부를 반환한다.
		/// </summary>
		/// <returns>Viewing이면 true, Viewing이 아니면 false를 반환</returns>
		public unsafe bool IsViewing()
		{
			return Module1.oui(Module1.mup(this));
		}

		/// <summary>
		/// Device가 연결되어 있는 상인지 여부를 반환한다.
		/// </summary>
		/// <returns>connected 상태이면 true, 그렇지 않으면 false를 반환</returns>
		public unsafe bool IsDeviceConnected()
		{
			return Module1.ouk(Module1.mup(this));
		}

		/// <summary>
		/// Device의 active상태인지 여부를 반환한다.
		/// </summary>
		/// <returns>true면 active, false 면 inactive 상태 이다.</returns>
		public unsafe bool IsActive()
		{
			return Module1.oum(Module1.mup(this));
		}
		
		#endregion
		#region ::Private Properity
		#endregion
	}


	/// <summary>
	/// Cluster collection tree's item.
	/// </summary>
	public class CvnClusterCollectionTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity 

		internal unsafe CvnClusterCollectionTreeItem( CqxClusterCollectionItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Group tree's item.
	/// </summary>
	public class CvnGroupTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		internal unsafe CvnGroupTreeItem( CqxGroupItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Map tree's item.
	/// Map 정보를 Viewer로 보내기 위해 사용한다.
	/// </summary>
	public class CvnMapTreeItem : CvnTreeItem
	{
		#region ::Delegates
		/// <summary>
		/// Pairs a result with a uint unique ID, the same type as the m_uniqueID that
		/// CvnMapItemAsker reads from a map item's CxTreeItem header.
		/// </summary>
		public delegate void MapItemReplyCallback(MqsResult result, uint mapTreeItemUniqueID);
		#endregion
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		internal unsafe CvnMapTreeItem( CqxMapItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Device tree's item.
	/// 클러스터 내에 active이면서 visible인 device만 추려서 관리한다.
	/// </summary>
	public class CvnClusterDeviceTreeItem : CvnDeviceTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity 

		/// <summary>
		/// Casts to CqxDeviceItem* and goes through the CvnDeviceTreeItem constructor, so this item
		/// inherits DeviceAddress and all the Is* queries without change.
		/// </summary>
		internal unsafe CvnClusterDeviceTreeItem( CqxClusterDeviceItem* pItem)
			: base((CqxDeviceItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Text tree's item.
	/// </summary>
	public class CvnTextTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		internal unsafe CvnTextTreeItem( CqxTextItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// DB tree's item.
	/// </summary>
	public class CvnDBTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		internal unsafe CvnDBTreeItem( CqxDbItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Macro tree's item.
	/// Macro정보를 Viewer로 보내기 위해 사용한다.
	/// </summary>
	public class CvnMacroTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		/// <summary>
		/// Viewing and Recording occupy separate bits, and ViewingAndRecording is their bitwise OR
		/// (0x10 | 0x20 = 0x30), so a status can be tested per bit. Inactive has no bits set.
		/// </summary>
		public enum MacroStatus
		{
			Inactive					= 0x00,
			Viewing						= 0x10,
			Recording					= 0x20,
			ViewingAndRecording	        = 0x30,
		}

		internal unsafe CvnMacroTreeItem( CqxMacroItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}

	/// <summary>
	/// Drive tree's item.
	/// </summary>
	public class CvnDriveTreeItem : CvnTreeItem
	{
		#region ::Public Use Method
		#endregion
		#region ::Public Properity
		#endregion
		#region ::Internal Use Method
		#endregion
		#region ::Internal Properity

		internal unsafe CvnDriveTreeItem( CqxDriveItem* pItem)
			: base((CxTreeItem*)pItem)
		{ }
		
		#endregion
		#region ::Private Use Method
		#endregion
		#region ::Private Properity
		#endregion
	}
	#endregion

	#region ::Asker

	/// <summary>
	/// Holds askers in a list in which Contains decides membership, so AddAsker keeps any asker
	/// Contains reports equal from being stored twice.
	/// </summary>
	internal class CvnAskerPool
	{
		private List<CvnAsker> m_askers;
		public CvnAskerPool()
		{
			this.m_askers = new List<CvnAsker>();
		}

		/// <returns>이미 추가된 경우가 아닐 때 true</returns>
		public bool AddAsker(CvnAsker asker)
		{
			bool result = false;

			// A duplicate leaves the list unchanged and returns false. A null asker is treated
			// like any other value by List, so it can be added once.
			if (this.m_askers.Contains(asker))
			{
				result = false;
			}
			else
			{
				this.m_askers.Add(asker);
				result = true;
			}

			return result;
		}

		public bool RemoveAsker(CvnAsker asker)
		{
			bool result = false;
			// Because AddAsker never stores duplicates, the single Remove below takes out the only
			// copy. An asker that is absent returns false.
			if (this.m_askers.Contains(asker) == false)
			{
				result = false;
			}
			else
			{
				this.m_askers.Remove(asker);
				result = true;
			}

			return result;
		}
	}

	/// <summary>
	/// Map파일 혹은 비트맵파일에 대한 IO 작업(비트맵생성, 비트맵제거)을 위한  Asker.
	/// </summary>
	internal partial class CvnMapItemAsker : CvnAsker
	{
		#region ::Delegates

		/// <summary>
		/// The (result, path) order matches the argument array that ClusterListener builds for a
		/// GetBitmap reply.
		/// </summary>
		public delegate void GetBitmapCallback(MqsResult result, string bitmapPath);

		#endregion
		#region ::Fields

		private ClusterListener m_hListener;
		/// <summary>
		/// Non-null values are passed to Module1.mxt on both dispose paths.
		/// </summary>
		private unsafe CqiCluster* m_pCluster;
		private unsafe s_QS_LinkToConductor* m_hLinkToConductor;
		private TreeItemReplyCallback m_hGetBitmapCallback     = null;
		private TreeItemReplyCallback m_hReleaseBitmapCallback = null;
		/// <summary>
		/// Used by Fire_ReleaseBitmapReplyCallback, both as the first argument to Module1.oss and
		/// as the source of the unique ID reported to the callback.
		/// </summary>
		private unsafe CqxMapItem* m_pInitialMapItem;

		#endregion

		#region ::Constructor

		#endregion
		#region ::Destructor
		
		/// <summary>
		/// Dispose the object.
		/// </summary>
		private void CleanObject_1()
		{
			// The listener is disposed only if it implements IDisposable; otherwise the as-cast
			// yields null and this step is skipped.
			IDisposable hAsIDispose = this.m_hListener as IDisposable;
			if (hAsIDispose != null)
			{
				hAsIDispose.Dispose();
			}

			// Managed teardown runs first, then the native cluster cleanup that the finalizer path
			// also uses.
			CleanObject_2();
		}

		/// <summary>
		/// Dispose the object.
		/// </summary>
		private unsafe void CleanObject_2()
		{
			if (this.m_pCluster != null)
			{
				Module1.mxt(this.m_pCluster);
			}
		}
		#endregion

		#region ::Internal Use Method

		/// <summary>
		/// Precondition: m_hReleaseBitmapCallback must be set before this is called. The method
		/// calls Module1.oss on the initial map item with 0, then invokes the callback with the
		/// result and the item's ID. It clears the callback so that it serves only this one reply,
		/// then signals completion through OnReplyCompleted.
		/// </summary>
		public unsafe void Fire_ReleaseBitmapReplyCallback(MqsResult result)
		{
			Module1.oss(m_pInitialMapItem, 0);
			
			// The map item is read through the same CxTreeItem* cast the tree-item constructors
			// use, so m_uniqueID comes from the shared header.
			m_hReleaseBitmapCallback(result, ((CxTreeItem*)this.m_pInitialMapItem)->m_uniqueID);
			m_hReleaseBitmapCallback = null;

			this.OnReplyCompleted();
		}
		#endregion
		#region ::Internal Properity
		#endregion
		#region ::Private Use Method

		#endregion
		#region ::Private Properity
		#endregion

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// When disposing, the listener and the cluster pointer are both cleaned up. On the
			// finalizer path only the native pointer is handled, because other managed objects may
			// already be finalized. In both branches, the finally block makes sure base.Dispose
			// runs even if the cleanup throws.
			if (bDisposing)
			{
				try
				{
					this.CleanObject_1();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					this.CleanObject_2();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
	#endregion
}
