namespace Games.MashaBerries.GameEngine.Managers
{
    /// <summary>
    /// Base for game managers: the engine calls Initialize once per manager instance, Start on game
    /// start, Update and FixedUpdate only while active, and Destroy before a rebuild.
    /// </summary>
    public abstract class ManagerBase
    {
        private bool isInitialized;
        private bool isActive;

        protected ManagerBase()
        {

        }

        /// <summary>
        /// A repeated Initialize does nothing: the manager is activated and its InitializeInherit
        /// runs only on the first call.
        /// </summary>
        public void Initialize(GameEngineToken token)
        {
            if (isInitialized == false)
            {
                isActive = true;
                InitializeInherit(token);
            }

            isInitialized = true;
        }

        public void Start(GameEngineToken token)
        {
            StartInherit(token);
        }

        public void Update(GameEngineToken token)
        {
            UpdateInherit(token);
        }

        public void FixedUpdate(GameEngineToken token)
        {
            FixedUpdateInherit(token);
        }

        public void Destroy(GameEngineToken token)
        {
            DestroyInherit(token);
        }

        public void Activate()
        {
            isActive = true;
        }

        public void Deactivate()
        {
            isActive = false;
        }

        /// <summary>
        /// Checked by the engine before every Update and FixedUpdate; an inactive manager still
        /// receives Start and Destroy.
        /// </summary>
        public bool IfActivate()
        {
            return isActive;
        }

        /***********************************************************************************************************/
        /***********************************************************************************************************/
        // Абстрактные событиея.

        abstract protected void InitializeInherit(GameEngineToken token);
        abstract protected void StartInherit(GameEngineToken token);
        abstract protected void UpdateInherit(GameEngineToken token);
        abstract protected void FixedUpdateInherit(GameEngineToken token);
        abstract protected void DestroyInherit(GameEngineToken token);

    }
}
