/// <summary>
/// A pickup that a wall can drop.
/// </summary>
public interface IGameItem
{
}
