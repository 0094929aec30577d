/*
 * Contract with GameStart, GameUpdate and GameFinish hooks, each given an IGameplayContext.
 */
namespace Project
{
	public interface IGameplayElement
	{
		void GameStart(IGameplayContext context);
		void GameUpdate(IGameplayContext context);
		void GameFinish(IGameplayContext context);
	}
}
