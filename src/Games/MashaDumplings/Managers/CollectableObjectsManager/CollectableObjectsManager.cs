using System.Collections.Generic;
using Games.MashaDumplings.Core;
using Games.MashaDumplings.GameEngine;
using Games.MashaDumplings.GameEngine.Managers;
using Games.MashaDumplings.GameEngine.Managers.GameManager;
using Games.MashaDumplings.Managers.CollectableObjectsManager.Controllers;
using Games.MashaDumplings.UI;
using UnityEngine;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.Managers.CollectableObjectsManager {
    /// <summary>
    /// Менеджер для работы с масками, объектами и ячейками
    /// </summary>
    public class CollectableObjectsManager : ManagerBase {

        private PanelCollectableObjects panelCollectableObjects;              // Объекты.
        private PanelCollectableObjectsCells panelCollectableObjectsCells;    // Задний фон.
        private PanelMasks panelMasks;                                        // Чёрные поля.
        private Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager gameManager;                                    // Игровой менеджер

        /// <summary>
        /// Контейнер объекта и ячейки для игры
        /// </summary>
        private class CellConatainer {
            public Transform cell;                                                  // Задний фон.
            public Transform collectableObjectGlow;                                 // Визуал объекта для показа пользователю про возможность кликнуть.
            public CollectableObjectsController collectableObjectsController;       // Объект.
            public BRITETIX_Timer selectNewObjectTimer                             // Таймер для логики появления нового объекта
                = new BRITETIX_Timer().Wait(2);
        }

        private BRITETIX_Timer showGlowHelper;                                                 // Таймер игры для подсветки

        private float showGlowHelperDelay;                  // Задержка в секундах для подсветки

        private int showGlowHelperSid;                      // Идентификатор

        private List<CellConatainer> cellConatainers;                                       // Коллекция по колонкам

        protected override void InitializeInherit (GameEngineToken token) {
            // Seconds between glow hints once a hint has been shown.
            this.showGlowHelperDelay = 7f;
            // Column id 1 or 2 that gets the next glow hint; alternates between the two cells.
            this.showGlowHelperSid = 1;
            this.gameManager = Games.MashaDumplings.GameEngine.GameEngine.GetInstance().GetManager<Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager>();
            this.panelCollectableObjects = Games.MashaDumplings.GameEngine.GameEngine.GetInstance().GetPanel<PanelCollectableObjects>();
            this.panelCollectableObjectsCells = Games.MashaDumplings.GameEngine.GameEngine.GetInstance().GetPanel<PanelCollectableObjectsCells>();
            this.panelMasks = Games.MashaDumplings.GameEngine.GameEngine.GetInstance().GetPanel<PanelMasks>();
            // The first hint may show 0.2 s after start, then waits showGlowHelperDelay after
            // each.
            this.showGlowHelper = new BRITETIX_Timer().Wait (0.2f);
        }
        protected override void StartInherit (GameEngineToken token) {
            // Exactly two cells; the column ids 1 and 2 used in FixedUpdateInherit depend on this
            // count and order.
            this.cellConatainers = new List<CellConatainer>() {
                new CellConatainer(){
                    cell = this.panelCollectableObjectsCells.GetCell1Transform()
                },
                new CellConatainer(){
                    cell = this.panelCollectableObjectsCells.GetCell2Transform()
                }
            };
        }
        protected override void UpdateInherit (GameEngineToken token) {}
        protected override void FixedUpdateInherit (GameEngineToken token) {

            // Anything other than mode 2 skips the whole spawning loop.
            if (Games.MashaDumplings.GameEngine.GameEngine.GetInstance().GetGameMode() != 2){
                    /// Если это 'Обучение', то этот процесс не нужен.
                    return;
            } 

		    if(!this.gameManager.IfGameStarted()) {
                /// Если игра не запущена, то этот процесс не нужен.
		        return;
	        }

			// Логика перемещения масок по объекту, + вызов элемента объекта
            List<PanelMasks.MaskContainer> maskContainers = this.panelMasks.GetMasksList();
            // Walks backward; when no object can be created the loop breaks and retries the rest
            // on the next fixed step.
            for (int i = maskContainers.Count - 1; i >= 0; i--) {
                PanelMasks.MaskContainer mask = maskContainers[i];
                if (!mask.IfMovedAside()) { // Если маска не отодвинута, то можно выпускать новый объект
                    CollectableObjectsController hashObject = this.panelCollectableObjects.CreateCollectableObject();
                    // Если невозможно создать объект, то прерываем цикл и повторяем процесс создания на следующем шаге
                    if (hashObject == null) {
                        break;
                    }
                    // The mask is locked before the destroy listener is added, and the listener
                    // unlocks it again.
                    this.panelMasks.LockMask(mask);
                    hashObject.SetMask(mask);
                    hashObject.PutBehindMask();
                    hashObject.OnDestroyEvent += ListenerCollectableObjectsControllerDestroyEvent;
                }
            }

			// Логика появления объектов
             int colignSid = 1;
            foreach (CellConatainer cell in this.cellConatainers) {
                if (cell.selectNewObjectTimer != null && cell.selectNewObjectTimer.IfReady()) {
                    CollectableObjectsController collectableObjectsController = this.panelCollectableObjects.GetRandomCollectableObjectsController();
                    // An object under the previous mask is not picked again: it is put back, and
                    // as the timer stays ready, another random pick is tried on the next step.
                    // With no object to pick, the next step tries again as well.
                    if (collectableObjectsController != null && collectableObjectsController.GetMask() == this.panelMasks.GetPrevMaskContainer()) {
                        this.panelCollectableObjects.ReturnCollectableObjectsController(collectableObjectsController);
                    }
                    else if (collectableObjectsController != null) {
                        cell.collectableObjectGlow = this.panelCollectableObjectsCells.CreateCollectableObjectGlow (collectableObjectsController.GetSid(), cell.cell);
                        cell.collectableObjectsController = collectableObjectsController;
                        // A null timer marks the cell as filled until the destroy listener sets a
                        // new one.
                        cell.selectNewObjectTimer = null;
                    }
                }

                // Логика появления подсветки
                if (cell.collectableObjectsController != null && this.showGlowHelper.IfReady() &&
                    colignSid == this.showGlowHelperSid) {

                    // Переключаем идентификатор столбца
                    this.showGlowHelperSid = this.showGlowHelperSid == 1 ? 2 : 1;

                    if (cell.collectableObjectsController.IfCanShowGlowHelper ()) {
                        cell.collectableObjectsController.GetMask ().GetMask ().ShowGlowHelper ();
                        // Only a shown hint restarts the delay; otherwise the next step may try
                        // the other column at once.
                        this.showGlowHelper.Wait (this.showGlowHelperDelay);
                    }
                }

                // Matches the 1-based column ids kept in showGlowHelperSid.
                ++colignSid;
            }
		}
		protected override void DestroyInherit (GameEngineToken token) {

            if (this.cellConatainers != null) {
                foreach (CellConatainer cell in this.cellConatainers) {
                    // The object is destroyed only when the cell also holds a glow.
                    if (cell.collectableObjectGlow != null) {
                        GameObject.Destroy (cell.collectableObjectGlow.gameObject);
                        GameObject.Destroy(cell.collectableObjectsController.gameObject);
                    }
                }
            }
		}

        /// <summary>
        /// Приостановка таймера подсветки
        /// </summary>
        public void PauseLifeTimer () {
            // Only the hint timer is paused; the cell timers keep running.
            if (this.showGlowHelper != null) {
                this.showGlowHelper.Pause ();
            }
        }

        /// <summary>
        /// Запуск таймера подсветки
        /// </summary>
        public void ResumeLifeTimer () {
            if (this.showGlowHelper != null) {
                this.showGlowHelper.Resume ();
            }
        }

        /// <summary>
        /// Прослушка уничтоженного объекта
        /// </summary>
        /// <param name="script">Скрипт объекта</param>
        private void ListenerCollectableObjectsControllerDestroyEvent (CollectableObjectsController script) {
            this.panelMasks.UnlockMask (script.GetMask ());
            // The cell is found by the object's sid, and only a cell that still holds a glow is
            // reset.
            Transform cellTransform = this.panelCollectableObjectsCells.GetCell(script.GetSid());
            foreach (CellConatainer cell in this.cellConatainers) {
                if (cell.cell == cellTransform && cell.collectableObjectGlow != null) {
                    this.panelCollectableObjects.UnlockCollectableObject(script.GetSid(), script);
                    GameObject.Destroy (cell.collectableObjectGlow.gameObject);
                    cell.collectableObjectsController = null;
                    // A new object for this cell may be picked 0.5 s later.
                    cell.selectNewObjectTimer = new BRITETIX_Timer().Wait(0.5f);
                    cell.collectableObjectGlow = null;
					
					this.panelCollectableObjectsCells.RestCell(script.GetSid());
                }
            }
        }
    }
}
