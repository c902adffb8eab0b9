/*
 * Hosts a single PropertyGrid, anchored on all sides, that edits whatever object SelectObject
 * passes in. It reports the value of the selected grid row when that row holds a string; the IView
 * and ICommandTarget members do nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;

namespace MIVAFEN
{
    /// <summary>
    /// PropertyGridControl hosts a property grid
    /// </summary>
    public class PropertyGridControl : System.Windows.Forms.UserControl, IView, ICommandTarget
    {
        #region Member variables

        private System.Windows.Forms.PropertyGrid m_propertyGrid;

        private System.ComponentModel.Container components;
        #endregion //Member variables

        #region Construction/Destruction
        public PropertyGridControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods

        public void SelectObject(Object selectedControl)
        {
            // The grid is created by InitializeComponent in the constructor; passing null empties
            // the grid.
            if (m_propertyGrid != null)
            {
                m_propertyGrid.SelectedObject = selectedControl;
            }
        }

        /// <summary>
        /// Returns null when no grid row is selected, the row has no property descriptor, or the
        /// property's type is not exactly string; otherwise it returns the row's value as a string.
        /// </summary>
        public string GetTextSelection()
        {
            GridItem objGridItem = null;
            
            objGridItem = m_propertyGrid.SelectedGridItem;

            return objGridItem == null || objGridItem.PropertyDescriptor == null || objGridItem.PropertyDescriptor.PropertyType != typeof(string)
                ? null : objGridItem.Value as string;
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
           
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_propertyGrid.Location = new System.Drawing.Point(3, 0);
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.Size = new System.Drawing.Size(343, 169);
            this.m_propertyGrid.TabIndex = 0;
           
            // 
            // PropertyGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_propertyGrid);
            this.Name = "PropertyGridControl";
            this.Size = new System.Drawing.Size(346, 172);
            this.ResumeLayout(false);
        }
        #endregion

        #region IView

        public virtual void OnInitialUpdate()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnActivateView(bool bActivate)
        {
        }
        #endregion  // IView

        #region ICommandTarget

        public virtual void Initialize(ICommandSource cmdSrc)
        {
        }
        #endregion  // ICommandTarget

        /// <summary>
        /// Same disposal pattern as ListViewControl: the container first, then the base class in a
        /// finally block.
        /// </summary>
        protected override void
        Dispose(
	    bool	b)
        {
            if (b)
            {
	        try
	        {
	            if (components != null)
	            {
	                components.Dispose();
	            }
	        }
	        finally
	        {
	            base.Dispose(true);
	        }
	    } // if
	    else
	    {
	        base.Dispose(false);
	    } // else
        } // Dispose()
    }
}
