/*
 * A plain mutable holder for canvas size, brightness, bulb size, an image and the dimming curve
 * byte table; it does no validation.
 */
using System.Drawing;

namespace BlitzenPreview.Common
{
    /// <summary>
    /// Setting common to all instances
    /// </summary>
    public class GlobalSettings
    {
		public int CanvasHeight{ get; set; }
		public int CanvasWidth{ get; set; }
		public int Brightness { get; set; }
		public int BulbSize { get; set; }
		public Image OriginalImage { get; set; }
		public byte[] DimmingCurve { get; set; }
    }
}
