/// <summary>
/// Which pose value a UITween or SimpleTween animates.
/// </summary>
public enum UITweenType
{
    Alpha,
    Pos,
    LocalScale,
    LocalRotate
}
