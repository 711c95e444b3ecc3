/*
 * Holds three dirty flags for a shape's cached drawing, bulb and hit-test data; all start raised
 * and SetDirty raises them together.
 */
using System;

namespace BlitzenPreview.Shapes
{
	[Serializable]
	public class ShapeCacheState
	{
		public bool ShapeCacheIsDirty { get; set; } = true;
		public bool BulbsCacheIsDirty { get; set; } = true;
		public bool HitTestCacheIsDirty { get; set; } = true;

		public ShapeCacheState()
		{
			SetDirty();
		}

		public void SetDirty()
		{
			ShapeCacheIsDirty = true;
			BulbsCacheIsDirty = true;
			HitTestCacheIsDirty = true;
		}
	}
}
