/*
 * Tracks a shape action as none, drawing or moving; internal to the assembly.
 */
namespace BlitzenPreview.UI
{
    enum ShapeActionState
    {
        None, IsDrawing, IsMoving
    }
}
