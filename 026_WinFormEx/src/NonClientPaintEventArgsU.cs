/*
 * Bundles a Graphics, a clip Region and a boxed bounds value into an EventArgs. The constructor
 * sets all three once, and handlers can only read them through getters.
 */
using System;
using System.Drawing;

namespace WinFormEx
{

    public class NonClientPaintEventArgsU : EventArgs
    {
        // Fields
        private ValueType _bounds;
        private Region _clipRegion;
        private Graphics _graphics;

        // Methods
        public NonClientPaintEventArgsU(Graphics g, ValueType bounds, Region clipRegion)
        {
            this._graphics = g;
            this._bounds = bounds;
            this._clipRegion = clipRegion;
        }

        // Properties
        public ValueType Bounds
        {
            get
            {
                return this._bounds;
            }
        }

        public Region ClipRegion
        {
            get
            {
                return this._clipRegion;
            }
        }

        public Graphics Graphics
        {
            get
            {
                return this._graphics;
            }
        }
    }
}
