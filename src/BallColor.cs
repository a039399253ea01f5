/// <summary>
/// Ball colours by their board code; each name is also the ball's tag.
/// </summary>
public enum BallColor
{
	red = 1,
	green,
	yellow,
	blue,
	pink,
	violet
}
