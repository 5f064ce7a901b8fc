/// <summary>
/// Four gradient directions: vertical, horizontal and the two diagonal orientations.
/// </summary>
public enum GradientDir
{
    Vertical, 
    Horizontal,
    DiagonalLeftToRight,
    DiagonalRightToLeft,
}
