namespace Games.MashaDumplings.GameEngine.Managers
{
	/// <summary>
	/// Дополняет и обеспечивает логику при реализации интерфейса IGameplayElement.
	/// </summary>
	public abstract class ManagerBase {

		/// <summary>
		/// Был ли менеджер активирован хотя бы один раз.
		/// </summary>
		private bool isInitialized;

		/// <summary>
		/// Активен ли менеджер.
		/// Целевое назначение 'IfActivate'.
		/// </summary>
		private bool isActive;

		protected abstract void InitializeInherit (GameEngineToken token);
		protected abstract void StartInherit (GameEngineToken token);
		protected abstract void UpdateInherit (GameEngineToken token);
		protected abstract void FixedUpdateInherit (GameEngineToken token);
		protected abstract void DestroyInherit (GameEngineToken token);

		/// <summary>
		/// Инициализация, вызывается первой в жизненном цикле.
		/// Устраняет или создаёт связи между игровыми объектами.
		/// </summary>
		public void Initialize (GameEngineToken token) {
			// Initialization and the active flag are set only on the first call; later calls keep
			// a deactivated manager deactivated.
			if(!this.isInitialized) {
				this.isActive = true;
				this.InitializeInherit (token);
			}
			this.isInitialized = true;
		}

		/// <summary>
		/// Старт, вызывается один раз за игровую сессиию.
		/// Установка стартовых параметров.
		/// </summary>
		public void Start (GameEngineToken token) {
			// Runs every time the engine starts, with no first-call guard.
			this.StartInherit (token);
		}

		/// <summary>
		/// Обновление, вызывается один раз за кадр.
		/// Параметр теоретически может меняться (частота FPS).
		/// </summary>
		public void Update (GameEngineToken token) {
			this.UpdateInherit (token);
		}

		/// <summary>
		/// Обновление, вызывается один раз за кадр.
		/// Параметр не может быть изменен (частота FPS).
		/// </summary>
		public void FixedUpdate (GameEngineToken token) {
			this.FixedUpdateInherit (token);
		}

		/// <summary>
		/// Уничтожение, вызывается при выгрузке объекта игрового движка.
		/// Целевое назначение - полная выгрузка объектов игры.
		/// </summary>
		public void Destroy (GameEngineToken token) {
			this.DestroyInherit (token);
		}

		/// <summary>
		/// Активация.
		/// Целевое назначение - переключение в состояние активации (деактивации).
		/// </summary>
		public void Activate () {
			this.isActive = true;
		}

		/// <summary>
		/// Деактивация.
		/// Целевое назначение - переключение в состояние неактивности.
		/// </summary>
		public void Deactivate () {
			this.isActive = false;
		}

		/// <summary>
		/// Если этот метод возвращает TRUE,
		/// значит менеджер активен.
		/// </summary>
		public bool IfActivate () {
			return this.isActive;
		}
	}
}
