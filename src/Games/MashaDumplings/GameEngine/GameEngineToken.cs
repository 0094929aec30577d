using UnityEngine;

namespace Games.MashaDumplings.GameEngine
{
	/// <summary>
	/// Уникальный токен игрового движка, обеспечивающий доступ к методам менеджеров, холстов и установок.
	/// </summary>
	public class GameEngineToken: MonoBehaviour {}
}
