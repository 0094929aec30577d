/// <summary>
/// A component whose look is built from its child sprites; Reinit is called after a child is added.
/// </summary>
public interface IMultiSpritable
{
	void Reinit();
}
