using Games.MashaBerries.Managers.Settings;

namespace Games.MashaBerries.GameEngine.Settings
{
    /// <summary>
    /// Root settings component; it gathers every SettingsBase beneath its own GameObject, itself
    /// included, so GetSettings can also return this object.
    /// </summary>
    public class GameEngineSettings : SettingsBase
    {
        private SettingsBase[] settings;

        protected override void InitializeInherit(SettingsBase key)
        {
            // Инициализация всех вложенных настроек.
            settings = GetGameObject().GetComponentsInChildren<SettingsBase>();
        }

        /// <summary>
        /// Returns the first child settings of type T in hierarchy order, or null; the array is
        /// filled only after Initialize has run.
        /// </summary>
        public T GetSettings<T>() where T : SettingsBase
        {
            foreach (SettingsBase settings in settings)
            {
                if (settings is T)
                    return ((T)settings);
            }

            return null;
        }
    }
}
