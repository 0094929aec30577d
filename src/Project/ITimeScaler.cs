/*
 * Contract advanced by deltaTime that reports a float scale and whether it is done.
 */
namespace Project
{
	public interface ITimeScaler
	{
		void Update(float deltaTime);
		float GetScale();
		bool IsDone();
	}
}
