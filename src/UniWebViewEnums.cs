/// <summary>
/// Web view toolbar placement and the edge a transition uses.
/// </summary>
public enum UniWebViewToolbarPosition
{
    Top,
    Bottom
}

public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right
}
