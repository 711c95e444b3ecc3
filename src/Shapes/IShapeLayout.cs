/*
 * Holds the bulb size, separation, scale dimensions, weight and channels that IShapeRenderer
 * methods receive as their layout argument.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BlitzenPreview.Shapes
{
    public interface IShapeLayout
    {
        int BulbSeparation { get; set; }

        int Bulbsize { get; set; }

        Size ScaleDimensions { get; set; }

        int Weight { get; set; }
        List<int> AssignedChannels { get; set; }
    }
}
