/*
 * Event data that carries the new grid direction type when the grid type changes.
 */
using System;

namespace BelriRio
{
    public class GridTypeChangedEventArgs : EventArgs
    {
        public GridTypeChangedEventArgs(GridDirectionType gridType)
        {
            GridType = gridType;
        }
        public GridDirectionType GridType { get; private set; }
    }
}
