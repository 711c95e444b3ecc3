namespace BlitzenPreview.Shapes.Renderers
{
    public enum ShapeCacheState
    {
        Unmodified, Modified, HitTest
    }
}
