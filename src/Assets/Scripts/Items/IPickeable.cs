// Marks what the squirrel can pick up and carry.
public interface IPickeable
{
}
