using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

namespace VirtualMatrixWinFormsLibrary
{
    public class LayoutBase : WinFormEx.VelverioUserControl, IComparer<VirtualMatrixMonitor>
    {
        protected VirtualMatrixMonitor.MonitorSize m_eMonitorsSize;
        protected List<VirtualMatrixMonitor> m_aMonitorsList;
        protected List<MonitorCellLocation> m_aMonitorsCells;
        protected Pen m_hGridPen;
        protected bool m_bShowGrid;
        protected bool m_bDisplayMonitorName;
        protected bool m_bDisplayMonitor2ndId;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components;

        public LayoutBase(WinFormEx.VelverioAttributes hAttributes)
            : base(hAttributes)
        {
            bool blDisposeControl = false;

            try
            {
                InitializeComponent();
                m_aMonitorsList = new List<VirtualMatrixMonitor>();
                m_aMonitorsCells = new List<MonitorCellLocation>();

                Color oGridColor = Color.LightGray;
                m_hGridPen = new Pen(oGridColor);

                m_eMonitorsSize = VirtualMatrixMonitor.MonitorSize.Regular;

                // Grid will be displayed by default
                m_bShowGrid = true;

                m_bDisplayMonitorName = true;
                m_bDisplayMonitor2ndId = true;

                blDisposeControl = true;
            }
            finally
            {
                if (blDisposeControl == false)
                {
                    base.Dispose(true);
                }
            }
        } // public LayoutBase

        public bool ShowGrid
        {
            get { return m_bShowGrid; }
            set
            {
                m_bShowGrid = value;
                Invalidate();
            }
        }

        public bool DisplayMonitorName
        {
            get { return m_bDisplayMonitorName; }
            set
            {
                VirtualMatrixMonitor pMonitor;

                m_bDisplayMonitorName = value;

                foreach (VirtualMatrixMonitor m_aMonitorsList_loopVariable in m_aMonitorsList)
                {
                    pMonitor = m_aMonitorsList_loopVariable;
                    pMonitor.DisplayMonitorName = m_bDisplayMonitorName;
                }
            }
        } // public bool DisplayMonitorName

        public bool DisplayMonitor2ndId
        {
            get { return m_bDisplayMonitor2ndId; }
            set
            {
                VirtualMatrixMonitor pMonitor;

                m_bDisplayMonitor2ndId = value;
                
                foreach (VirtualMatrixMonitor m_aMonitorsList_loopVariable in m_aMonitorsList)
                {
                    pMonitor = m_aMonitorsList_loopVariable;
                    pMonitor.DisplayMonitor2ndId = m_bDisplayMonitor2ndId;
                }
            }
        } // public bool DisplayMonitor2ndId

        public VirtualMatrixMonitor.MonitorSize MonitorsSize
        {
            get { return m_eMonitorsSize; }
            set { m_eMonitorsSize = value; }
        }

        public VirtualMatrixMonitor ScanForMonitor(LorraVel.ManagedUtil.MQS_DeviceAddressBuffer pDevAddr)
        {
            VirtualMatrixMonitor pMonitor = null;

            if (pDevAddr == null)
                return null;

            foreach (VirtualMatrixMonitor pMonitor_loopVariable in m_aMonitorsList)
            {
                pMonitor = pMonitor_loopVariable;

                if (((LorraVel.ManagedUtil.ManagedBuffer)(pMonitor.Data.devAddr)).Equals((LorraVel.ManagedUtil.ManagedBuffer)pDevAddr))
                {
                    return pMonitor;
                }
            }

            return null;
        } // public VirtualMatrixMonitor ScanForMonitor

        public virtual int Compare(VirtualMatrixMonitor a, VirtualMatrixMonitor b)
        {
            int iResult;

            if (a.Location.Y < b.Location.Y)
            {
                iResult = -1;
            }
            else if ((a.Location.Y == b.Location.Y && a.Location.X < b.Location.X))
            {
                iResult = -1;
            }
            else
            {
                iResult = 1;
            }

            return iResult;
        } // public int Compare

        public void AlignMonitorsToGrid()
        {
            int iCol = 0, iRow = 0;
            Point ptLocation;
            int iIndex;
            VirtualMatrixMonitor[] pArray = null;
            VirtualMatrixMonitor[] pArrayCopy = null;
            VirtualMatrixMonitor pMonitor = null;
            VirtualMatrixMonitor pMonitorFounded = null;

            pArrayCopy = m_aMonitorsList.ToArray();
            Array.Sort(pArrayCopy, this);
            pArray = pArrayCopy;

            for (iIndex = 0; iIndex < pArray.Length; iIndex++)
            {
                pMonitor = pArray[iIndex];
                FindCellByPoint(pMonitor.Location, ref iRow, ref iCol);
                ptLocation = GetCellLocation(iRow, iCol);
                pMonitorFounded = FindMonitorByLocation(ptLocation);

                while (pMonitorFounded != null && pMonitorFounded != pMonitor)
                {
                    iCol += 1;
                    if (iCol >= 1000)
                    {
                        iCol = 0;
                        iRow += 1;
                    }

                    ptLocation = GetCellLocation(iRow, iCol);
                    pMonitorFounded = FindMonitorByLocation(ptLocation);
                }

                pMonitor.Location = ptLocation;
            }
        } // public void AlignMonitorsToGrid

        private void DisposeManagedResources() {
            IDisposable IDisposableField0;
            
            if (m_hGridPen != null)
            {
                IDisposableField0 = m_hGridPen;
                if (IDisposableField0 != null)
                {
                    IDisposableField0.Dispose();
                }
            }
            if (components != null)
            {
                IDisposableField0 = components;
                if (IDisposableField0 != null)
                {
                    IDisposableField0.Dispose();
                }
            }
        } // private void DisposeManagedResources

        protected override void OnPaint(PaintEventArgs e)
        {
            int iPos_X, iPos_Y;
            Graphics hGraph = null;
            int iCellWidth = 0, iCellHeight = 0;

            base.OnPaint(e);

            hGraph = e.Graphics;

            iPos_Y = 0;

            GetMatchingCellsSize(ref iCellWidth, ref iCellHeight);

            iPos_X = DisplayRectangle.Location.X + 3;
            if (m_bShowGrid)
            {
                // draw vertical lines
                while (iPos_X < DisplayRectangle.Width)
                {
                    if (VerticalScroll.Value == 0)
                    {
                        iPos_Y = 3;
                    }

                    hGraph.DrawLine(m_hGridPen, iPos_X, iPos_Y, iPos_X, DisplayRectangle.Height);

                    iPos_X += 1;
                    hGraph.DrawLine(m_hGridPen, iPos_X, iPos_Y, iPos_X, DisplayRectangle.Height);

                    iPos_X += iCellWidth + 1;
                }

                // draw horizontal lines
                iPos_Y = DisplayRectangle.Location.Y + (3);
                iPos_X = 0;
                while (iPos_Y < DisplayRectangle.Height)
                {
                    if (HorizontalScroll.Value == 0)
                    {
                        iPos_X = 3;
                    }

                    hGraph.DrawLine(m_hGridPen, iPos_X, iPos_Y, DisplayRectangle.Width, iPos_Y);

                    iPos_Y += 1;
                    hGraph.DrawLine(m_hGridPen, iPos_X, iPos_Y, DisplayRectangle.Width, iPos_Y);
                    iPos_Y += (iCellHeight + 1);
                }
            }
        } // protected override void OnPaint

        protected void GetMatchingCellsSize(ref int nCellWidth, ref int nCellHeight)
        {
            switch (m_eMonitorsSize)
            {
                case VirtualMatrixMonitor.MonitorSize.Regular: {
                        nCellWidth = 111;
                        nCellHeight = 119;
                        break;
                    }

                case VirtualMatrixMonitor.MonitorSize.Medium: {
                        nCellWidth = 166;
                        nCellHeight = 160;
                        break;
                    }

                case VirtualMatrixMonitor.MonitorSize.Large: {
                        nCellWidth = 222;
                        nCellHeight = 202;
                        break;
                    }

                case VirtualMatrixMonitor.MonitorSize.VeryLarge: {
                        nCellWidth = 333;
                        nCellHeight = 286;
                        break;
                    }
            }
        }

        protected void ConvertMonitorsLocationToRegularSize()
        {
            int iPos_X = 0, iPos_Y = 0;
            VirtualMatrixMonitor.MonitorData pData = null;
            VirtualMatrixMonitor pMonitor = null;
            float nColumnRatio = 0, nRowRatio = 0;
            Point ptLocation = new Point(0, 0);
            int iCellWidth = 0;
            int iCellHeight = 0;

            iCellWidth = 111;
            iCellHeight = 119;

            if (!m_bShowGrid)
            {
                switch (m_eMonitorsSize)
                {
                    case VirtualMatrixMonitor.MonitorSize.Regular:
                        {
                            nRowRatio = 1;
                            nColumnRatio = nRowRatio;
                            break;
                        }

                    case VirtualMatrixMonitor.MonitorSize.Medium:
                        {
                            nColumnRatio = 1.4954954f;
                            nRowRatio = 1.3445379f;
                            break;
                        }

                    case VirtualMatrixMonitor.MonitorSize.Large:
                        {
                            nColumnRatio = 2f;
                            nRowRatio = 1.697479f;
                            break;
                        }

                    case VirtualMatrixMonitor.MonitorSize.VeryLarge:
                        {
                            nColumnRatio = 3f;
                            nRowRatio = 2.4033613f;
                            break;
                        }
                }

                for (int loopIdx = 0; loopIdx < m_aMonitorsList.Count; loopIdx++)
                {
                    pMonitor = m_aMonitorsList[loopIdx];
                    pData = pMonitor.Data;
                    ptLocation = pMonitor.Location;

                    ptLocation.X -= DisplayRectangle.X;
                    ptLocation.Y -= DisplayRectangle.Y;

                    iPos_X = (int)(ptLocation.X / nColumnRatio);
                    iPos_Y = (int)(ptLocation.Y / nRowRatio);

                    ptLocation = new Point(iPos_X, iPos_Y);
                    pData.layoutLocation = ptLocation;
                    pMonitor.Data = pData;
                }
            }
            else
            {
                ReadLastCellsLocationWithGrid();

                foreach (MonitorCellLocation pCell in m_aMonitorsCells)
                {
                    foreach (VirtualMatrixMonitor pMonitor_loopVariable in m_aMonitorsList)
                    {
                        pMonitor = pMonitor_loopVariable;
                        if (((LorraVel.ManagedUtil.ManagedBuffer)(pMonitor.Data.devAddr)).Equals((LorraVel.ManagedUtil.ManagedBuffer)pCell.devAddr))
                        {
                            pData = pMonitor.Data;

                            iPos_X = pCell.nCol * (iCellWidth + 2) + 4;
                            iPos_Y = pCell.nRow * (iCellHeight + 2) + 4;

                            ptLocation = new Point(iPos_X, iPos_Y);
                            pData.layoutLocation = ptLocation;
                            pMonitor.Data = pData;
                        }
                    }
                }
            }
        } // protected void ConvertMonitorsLocationToRegularSize

        protected void ConvertMonitorsLocationFromRegularSize() {
            int iCellWidth = 0, iCellHeight = 0;
            VirtualMatrixMonitor pMonitor = null;
            VirtualMatrixMonitor pOtherMonitor = null;
            float nMultipler = 00;
            VirtualMatrixMonitor.MonitorData pData = null;
            int iPos_X = 0, iPos_Y = 0;
            MonitorCellLocation pCell = null;

            if (m_eMonitorsSize == VirtualMatrixMonitor.MonitorSize.Regular)
            {/* no conversion needed */
                return;
            }

            GetMatchingCellsSize(ref iCellWidth, ref iCellHeight);

            if (m_bShowGrid == false)
            {
                if (m_eMonitorsSize == VirtualMatrixMonitor.MonitorSize.Medium)
                {
                    nMultipler = 1.5f;
                }
                else if (m_eMonitorsSize == VirtualMatrixMonitor.MonitorSize.Large)
                {
                    nMultipler = 2.0f;
                }
                else
                    nMultipler = 3f;

                for (int loopIdx = 0; loopIdx < m_aMonitorsList.Count; loopIdx++)
                {
                    pMonitor = m_aMonitorsList[loopIdx];

                    pData = pMonitor.Data;
                    iPos_X = (int)(((float)(pMonitor.Location.X)) * nMultipler);
                    iPos_Y = (int)(((float)(pMonitor.Location.Y)) * nMultipler);
                    pData.layoutLocation = new Point(iPos_X, iPos_Y);
                    pMonitor.Data = pData;
                    pMonitor.Location = pData.layoutLocation;
                } // for
            }
            else
            {
                ReadRegularCellsLocation();

                foreach (MonitorCellLocation pCell_loopVariable in m_aMonitorsCells)
                {
                    pCell = pCell_loopVariable;

                    foreach (VirtualMatrixMonitor pOtherMonitor_loopVariable in m_aMonitorsList)
                    {
                        pOtherMonitor = pOtherMonitor_loopVariable;
                        if (((LorraVel.ManagedUtil.ManagedBuffer)(pOtherMonitor.Data.devAddr)).Equals((LorraVel.ManagedUtil.ManagedBuffer)pCell.devAddr))
                        {
                            pData = pOtherMonitor.Data;

                            iPos_X = pCell.nCol * (iCellWidth + 2) + 4;
                            iPos_Y = pCell.nRow * (iCellHeight + 2) + 4;

                            pOtherMonitor.Location = new Point(iPos_X, iPos_Y);
                            pOtherMonitor.Data.layoutLocation = pOtherMonitor.Location;
                            break;
                        }
                    }
                }
            }
        } // protected void ConvertMonitorsLocationFromRegularSize 

        protected void ConvertMonitorLocationFromFirstVersion(VirtualMatrixMonitor pMonitor)
        {
            int iPosX, iPosY, iCell_I = 0, iCell_J = 0;
            VirtualMatrixMonitor pMonitorInList = null;
            float nMultipler_H = 0, nMultipler_V = 0;
            Point ptNewLocation;

            if (m_bShowGrid)
            {
                foreach (VirtualMatrixMonitor pMonitorInList_loopVariable in m_aMonitorsList)
                {
                    pMonitorInList = pMonitorInList_loopVariable;
                    if (pMonitorInList == pMonitor)
                    {
                        for (iCell_J = 0; iCell_J < 1000; iCell_J++)
                        {
                            for (iCell_I = 0; iCell_I < 1000; iCell_I++)
                            {
                                iPosX = iCell_I * (50 + 4) + 4;
                                iPosY = iCell_J * (72 + 4) + 4;

                                if ((pMonitor.Location.X == iPosX) && (pMonitor.Location.Y == iPosY))
                                {
                                    iPosX = (int)(3 + iCell_I * (110 + 3) + 1);
                                    iPosY = (int)(3 + iCell_J * (118 + 3) + 1);

                                    ptNewLocation = new Point(iPosX, iPosY);
                                    pMonitor.Location = ptNewLocation;

                                    return;
                                }
                            } // for iCell_I
                        } // for iCell_J
                        break;
                    }
                }
            }

            nMultipler_H = 2.1346154f;
            nMultipler_V = 1.6081082f;
            iPosX = (int)(((float)(pMonitor.Location.X)) * nMultipler_H);
            iPosY = (int)(((float)(pMonitor.Location.Y)) * nMultipler_V);
            ptNewLocation = new Point(iPosX, iPosY);
            pMonitor.Location = ptNewLocation;
        } // protected void ConvertMonitorLocationFromFirstVersion

        protected void ConvertMonitorLocationToFirstVersion(VirtualMatrixMonitor pMonitor) {
            VirtualMatrixMonitor.MonitorData pData = null;
            int iPos_X = 0, iPos_Y = 0, iCell_I = 0, iCell_J = 0;
            VirtualMatrixMonitor pMonitorInList = null;
            float nMultipler_H = 0f, nMultipler_V = 0f;
            if (m_bShowGrid)
            {
                foreach (VirtualMatrixMonitor pMonitorInList_loopVariable in m_aMonitorsList)
                {
                    pMonitorInList = pMonitorInList_loopVariable;

                    if (pMonitorInList == pMonitor)
                    {
                        int iFoundedPosX = DisplayRectangle.X + pMonitor.Data.layoutLocation.X;
                        int iFoundedPosY = DisplayRectangle.Y + pMonitor.Data.layoutLocation.Y;

                        for (iCell_J = 0; iCell_J < 1000; iCell_J++)
                        {
                            for (iCell_I = 0; iCell_I < 1000; iCell_I++)
                            {
                                iPos_X = (int)(3 + iCell_I * (110 + 3) + 1);
                                iPos_Y = (int)(3 + iCell_J * (118 + 3) + 1);

                                if ((iFoundedPosX == iPos_X) && (iFoundedPosY == iPos_Y))
                                {
                                    iPos_X = iCell_I * (50 + 4) + 4;
                                    iPos_Y = iCell_J * (72 + 4) + 4;

                                    pData = pMonitor.Data;

                                    pData.layoutLocation.X = iPos_X;
                                    pData.layoutLocation.Y = iPos_Y;
                                    pMonitor.Data = pData;
                                    return;
                                }
                            } // for i
                        } // for j
                        break;
                    }
                } // foreach
            }

            nMultipler_H = 2.1346154f;
            nMultipler_V = 1.6081082f;

            iPos_X = (int)(((float)(pMonitor.Data.layoutLocation.X)) / nMultipler_H);
            iPos_Y = (int)(((float)(pMonitor.Data.layoutLocation.Y)) / nMultipler_V);

            pData = pMonitor.Data;
            pData.layoutLocation.X = iPos_X;
            pData.layoutLocation.Y = iPos_Y;
            pMonitor.Data = pData;
        } // protected  void ConvertMonitorLocationToFirstVersion

        protected void ReadLastCellsLocationWithGrid() {
            int iRow = 0, iCol = 0, iXPos = 0, iYPos = 0;
            int iNbrOfCols = 0, iNbrOfRows = 0;
            int iCellWidth = 0, iCellHeight = 0;
            VirtualMatrixMonitor pMonitor = null;
            MonitorCellLocation pCell = null;

            m_aMonitorsCells.Clear();
            GetMatchingCellsSize(ref iCellWidth, ref iCellHeight);

            iNbrOfRows = DisplayRectangle.Height / iCellHeight;
            iNbrOfCols = DisplayRectangle.Width / iCellWidth;

            // Scan for each cell if a monitor is present at the cell's location
            for (iRow = 0; iRow < iNbrOfRows; iRow++)
            {
                for (iCol = 0; iCol < iNbrOfCols; iCol++)
                {
                    iXPos = DisplayRectangle.X + (3) + iCol * (iCellWidth + 1 + 1) + 1;
                    iYPos = DisplayRectangle.Y + (3) + iRow * (iCellHeight + 1 + 1) + 1;

                    foreach (VirtualMatrixMonitor pMonitor_loopVariable in m_aMonitorsList)
                    {
                        pMonitor = pMonitor_loopVariable;

                        if ((pMonitor.Location.X == iXPos) && (pMonitor.Location.Y == iYPos))
                        {
                            pCell = new MonitorCellLocation();

                            pCell.devAddr = pMonitor.Data.devAddr;
                            pCell.nCol = iCol;
                            pCell.nRow = iRow;

                            m_aMonitorsCells.Add(pCell);
                            break;
                        }
                    }
                } // for col
            } // for row
        } // protected void ReadLastCellsLocationWithGrid

        protected void ReadRegularCellsLocation()
        {
            int iRow = 0, iCol = 0, iXPos = 0, iYPos = 0, iGridNbrOfRows = 0, iGridNbrOfCols = 0;
            int nCellWidth, nCellHeight;
            VirtualMatrixMonitor pMonitor = null;
            MonitorCellLocation pCell = null;

            m_aMonitorsCells.Clear();

            nCellWidth = 111;
            nCellHeight = 119;

            iGridNbrOfRows = iGridNbrOfCols = 1000;

            for (iRow = 0; iRow < iGridNbrOfRows; iRow++)
            {
                for (iCol = 0; iCol < iGridNbrOfCols; iCol++)
                {
                    iXPos = iCol * (nCellWidth + 2) + 4;
                    iYPos = iRow * (nCellHeight + 2) + 4;
                    foreach (VirtualMatrixMonitor pMonitor_loopVariable in m_aMonitorsList)
                    {
                        pMonitor = pMonitor_loopVariable;

                        if ((pMonitor.Location.X == iXPos) && (pMonitor.Location.Y == iYPos))
                        {
                            pCell = new MonitorCellLocation();

                            pCell.devAddr = pMonitor.Data.devAddr;
                            pCell.nCol = iCol;
                            pCell.nRow = iRow;

                            m_aMonitorsCells.Add(pCell);
                        }
                    }
                } // for iCol
            } // for iRow
        } // protected void ReadRegularCellsLocation

        protected VirtualMatrixMonitor SelectFirstMonitorByPosition()
        {
            VirtualMatrixMonitor pMonitor = null;
            VirtualMatrixMonitor pFoundedMonitor = null;

            pFoundedMonitor = null;
            foreach (VirtualMatrixMonitor pMonitor_loopVariable in m_aMonitorsList)
            {
                pMonitor = pMonitor_loopVariable;
                if (pFoundedMonitor == null)
                {
                    pFoundedMonitor = pMonitor;
                }
                else
                {
                    if ((pMonitor.Left <= pFoundedMonitor.Left) && (pMonitor.Top <= pFoundedMonitor.Top))
                    {
                        pFoundedMonitor = pMonitor;
                    }
                }
            }

            return pFoundedMonitor;
        } // protected VirtualMatrixMonitor SelectFirstMonitorByPosition

        protected void FindCellByPoint(Point ptLocation, ref int iRow, ref int iCol) 
        {
            int iCellWidth = 0, iCellHeight = 0;
            int iCurRow = 0, iCurCol = 0;
            Rectangle rcCell = new Rectangle();
            Point ptCellLocation;
            int iXPos = 0, iYPos = 0;

            GetMatchingCellsSize(ref iCellWidth, ref iCellHeight);

            for (iCurRow = 0; iCurRow < 1000; iCurRow++)
            {
                for (iCurCol = 0; iCurCol < 1000; iCurCol++)
                {
                    ptCellLocation = GetCellLocation(iCurRow, iCurCol);
                    rcCell.Location = ptCellLocation;
                    rcCell.Width = iCellWidth;
                    rcCell.Height = iCellHeight;

                    iXPos = ptLocation.X + (3) + iCurCol * 2;
                    iYPos = ptLocation.Y + (3) + iCurRow * 2;
                    if (rcCell.Contains(iXPos, iYPos))
                    {
                        iRow = iCurRow;
                        iCol = iCurCol;
                        return;
                    }
                }
            }

            iRow = 0;
            iCol = 0;
        } // protected void FindCellByPoint

        protected Point GetCellLocation(int iRow, int iCol) {
            Point ptResult;
            int iCellWidth = 0, iCellHeight = 0;
            Point ptLocation = new Point();
            GetMatchingCellsSize(ref iCellWidth, ref iCellHeight);

            ptLocation.X = iCol * (iCellWidth + 2) + (3) + 1;
            ptLocation.Y = iRow * (iCellHeight + 2) + (3) + 1;

            ptResult = ptLocation;
            return ptResult;
        } // protected Point GetCellLocation

        protected VirtualMatrixMonitor FindMonitorByLocation(Point ptLocation)
        {
            VirtualMatrixMonitor pMonitor = null;

            foreach (VirtualMatrixMonitor pMonitor_loopVariable in m_aMonitorsList)
            {
                pMonitor = pMonitor_loopVariable;

                if (pMonitor.Location.X == ptLocation.X)
                {
                    if (pMonitor.Location.Y == ptLocation.Y)
                    {
                        return pMonitor;
                    }
                }
            }

            return null;
        } // protected VirtualMatrixMonitor FindMonitorByLocation

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            System.Drawing.SizeF AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleDimensions = AutoScaleDimensions;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "LayoutBase";
            System.Drawing.Size Size = new System.Drawing.Size(240, 197);
            this.Size = Size;
            ResumeLayout(false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        } // protected override void Dispose
    } // public class LayoutBase
} // namespace VirtualMatrixWinFormsLibrary
