/*
 * Wraps a native CxTreeItem pointer and reads its ID, children and position straight from native
 * memory on each access. The wrapper releases the native item only after SetOwnerResponsibility
 * has been called; otherwise Dispose leaves the pointer alone.
 */
using System;
using System.Collections.Generic;

namespace DalvaTo
{
    public abstract partial class CvnTreeItem : IDisposable
    {
        private unsafe CxTreeItem* m_pItem;
        /// <summary>
        /// False from construction; set only by SetOwnerResponsibility.
        /// </summary>
        private bool m_bOwnerResponsibility;

        /// <summary>
        /// Returns a fresh list of newly built wrappers on every call; it is empty unless the
        /// item's status holds the children PID list flag.
        /// </summary>
        public unsafe IEnumerable<CvnTreeItem> Children
        {
            get
            {
                List<CvnTreeItem> practicalResult = null;
                CvnTreeItem tmpItem = null;

                practicalResult = new List<CvnTreeItem>();

                if (CxTreeItem.HasStatus(m_pItem, CxTreeItem.eDataStatusMask.DATA_STATUS_MASK_CHILDREN_PID_LIST))
                {
                    for (int i = 0; i < (int)CxTreeItem.GetNumberOfChildren(m_pItem); ++i)
                    {
                        tmpItem = BuildCvnTreeItemFromPtr(CxTreeItem.GetChildAt(m_pItem, i));
                        practicalResult.Add(tmpItem);
                    }
                }

                return practicalResult;
            }
        }

        public unsafe UInt32 UniqueID
        {
            get
            {
                return m_pItem->m_uniqueID;
            }
        }

        public unsafe Int32 PositionX
        {
            get
            {
                // The position block is read as six consecutive Int32 values: X, Y, Z, width,
                // height and angle, at byte offsets 0, 4, 8, 12, 16 and 20.
                return *((Int32*)CxTreeItem.GetPositionAddress(m_pItem));
            }
        }

        public unsafe Int32 PositionY
        {
            get
            {
                return *(((Int32*)CxTreeItem.GetPositionAddress(m_pItem)) + 1);
            }
        }

        public unsafe Int32 PositionZ
        {
            get
            {
                return *(((Int32*)CxTreeItem.GetPositionAddress(m_pItem)) + 2);
            }
        }

        public unsafe UInt32 PositionWidth
        {
            get
            {
                // Width reuses a signed slot; a stored -1 reads back as 4294967295.
                return (UInt32)(*(((Int32*)CxTreeItem.GetPositionAddress(m_pItem)) + 3));
            }
        }

        public unsafe UInt32 PositionHeight
        {
            get
            {
                return (UInt32)(*(((Int32*)CxTreeItem.GetPositionAddress(m_pItem)) + 4));
            }
        }

        public unsafe Int32 PositionAngle
        {
            get
            {
                return *(((Int32*)CxTreeItem.GetPositionAddress(m_pItem)) + 5);
            }
        }

        internal unsafe CxTreeItem* GetItemPtr()
        {
            return m_pItem;
        }

        protected unsafe CvnTreeItem(CxTreeItem* pItem)
        {
            m_pItem = pItem;
            m_bOwnerResponsibility = false;
        }

        ~CvnTreeItem()
        {
            Dispose(false);
        }

        protected void SetOwnerResponsibility()
        {
            m_bOwnerResponsibility = true;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            // Nulling the pointer after Release makes a second Dispose a no-op; disposing is not
            // checked, so the finalizer also releases an owned item.
            if (m_bOwnerResponsibility && m_pItem != null)
            {
                CxTreeItem.Release(m_pItem);
                m_pItem = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
