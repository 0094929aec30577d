namespace Project.GameSettings
{
    /// <summary>
    /// Настройки игры. (Сложность, количество игроков и т.д.)
    /// </summary>
    public class GameParametersBase
    {
        /// <summary>
        /// Empty base for game parameter classes.
        /// </summary>
        public GameParametersBase()
        {
            
        }
    }
}
