/// <summary>
/// A cell of the online match's board.
/// </summary>
public class box_multi : Square
{
}
