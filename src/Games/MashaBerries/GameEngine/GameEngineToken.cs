using UnityEngine;

namespace Games.MashaBerries.GameEngine
{
    /// <summary>
    /// Empty marker component passed to every manager call; the engine creates at most one per
    /// object.
    /// </summary>
    public class GameEngineToken : MonoBehaviour
    {

    }
}
