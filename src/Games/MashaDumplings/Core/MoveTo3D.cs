using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Games.MashaDumplings.Core
{
    /// <summary>
    /// Перемещает трансформ объекта по указанным координатам
    /// \details Подходит только для 3D.
    /// </summary>
    public class MoveTo3D : MonoBehaviour
    {
        /// <summary>
        /// Прототип делегат для события наступления определённого этапа
        /// </summary>
        /// <param name="script">Скрипт вызвавший событие</param>
        public delegate void MoveAction (MoveTo3D script);
        /// <summary>
        /// Событие наступает перед началом перемещения объекта
        /// </summary>
        public event MoveAction OnMovingStart;
        /// <summary>
        /// Событие наступает после завершения перемещения объекта (не сработает, если было прервано перемещение)
        /// </summary>
        public event MoveAction OnMovingStop;
        /// <summary>
        /// Событие наступает после того как сервис перемещения объекта прерывается из вне
        /// </summary>
        public event MoveAction OnMovingInterruption;

        /// <summary>
        /// Скорость перемещения
        /// </summary>
        public float moveSpeed = 1f;
        /// <summary>
        /// Безопасная дистанция (после достижения этой точки весь дальнейший процесс перемещения будет остановлен)
        /// \details Данная опция используется для увеличения плавности перемещения объекта.
        /// </summary>
        public float stopDistance = 0.05f;       
        /// <summary>
        /// Cтрого соблюдать указанные координаты после перемещения?
        /// Его можно отключить для увеличения плавности перемещения объекта.
        /// </summary>
        private bool isStrictly = true;
        /// <summary>
        /// Использование мировых координат или локальных координат объекта?
        /// </summary>
        private bool isLocalPosition;
        /// <summary>
        /// Перемещение в режиме Lerp или в обычном режиме (без применения Lerp)
        /// \details Отключение режима Lerp отключает применение параметра moveSpeed,
        /// а также делает перемещение более плавным.
        /// </summary>
        private bool isLerpMovement;
        /// <summary>
        /// Множитель скорости для обычного режима (без применения Lerp)
        /// </summary>
        private float moveSpeedFactor = 500f;
        /// <summary>
        /// Вектор направления движения объекта
        /// </summary>
        private Vector3 moveVector;
        /// <summary>
        /// Начальные координаты объекта
        /// </summary>
        private Vector3 startPosition;
        /// <summary>
        /// Стартовое растояние (Квадрат расстояния) между объектом и точкой конечного назначения
        /// </summary>
        private float sqrStartMagnitude;
        /// <summary>
        /// Ссылка на текущий трансформ
        /// \details Все обращения к transform использует исключительно эту ссылку,
        /// ибо ссылка на сам transform гораздо медленнее.
        /// </summary>
        private Transform hashTransform;
        /// <summary>
        /// Статус перемещения объекта
        /// </summary>
        private bool isMoving;
        /// <summary>
        /// Игровой контроллер игровых событий.
        /// </summary>
        private Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager gameManager;

        /// <summary>
        /// Перемещение объекта (по переданным координатам) с настройками по умолчанию.
        /// </summary>
        /// <param name="moveTo">Координаты перемещения объекта</param>
        public void MoveToStart (Vector3 moveTo)
        {
            // Uses the stored moveSpeed field, so a speed set earlier by SetMoveSpeed or a
            // previous call carries over here.
            this.MoveToStart (moveTo, moveSpeed);
        }
        /// <summary>
        /// Перемещение объекта (по переданным координатам) с определённой скоростью.
        /// </summary>
        /// <param name="moveTo">Координаты перемещения объекта</param>
        /// <param name="moveSpeed">Скорость перемещения</param>
        public void MoveToStart (Vector3 moveTo, float moveSpeed)
        {
            // Defaults to world coordinates and Lerp mode, so the start position, direction and
            // start distance are not computed on this path.
            this.MoveToStart (moveTo, moveSpeed, false, true);
        }
        /// <summary>
        /// Перемещение объекта (по переданным координатам) с постоянной скоростью (1 = 500 единиц в секунду).
        /// </summary>
        /// <param name="moveTo">Координаты перемещения объекта</param>
        /// <param name="moveSpeed">Скорость перемещения</param>
        /// <param name="isLocalPosition">Использовать мировые координаты или локальные координаты объекта?</param>
        public void MoveToStart (Vector3 moveTo, float moveSpeed, bool isLocalPosition)
        {
            this.MoveToStart (moveTo, moveSpeed, isLocalPosition, false);
        }
        /// <summary>
        /// Перемещение объекта (по переданным координатам) с расширенными настройками.
        /// </summary>
        /// <param name="moveTo">Координаты перемещения объекта</param>
        /// <param name="moveSpeed">Скорость перемещения</param>
        /// <param name="isLocalPosition">Использовать мировые координаты или локальные координаты объекта?</param>
        /// <param name="isLerpMovement">Перемещение в режиме Lerp или в обычном режиме (без применения Lerp)</param>
        public void MoveToStart (Vector3 moveTo, float moveSpeed, bool isLocalPosition, bool isLerpMovement)
        {
			// Resolved on every start because MovingTo waits on this manager's IfGameStarted; a
			// null engine or manager here makes the coroutine throw.
			this.gameManager = Games.MashaDumplings.GameEngine.GameEngine.GetInstance().GetManager<Games.MashaDumplings.GameEngine.Managers.GameManager.GameManager>();
			
            // Overwrites the field, so the speed passed here stays stored and
            // GetMoveSpeed returns it afterwards.
            this.moveSpeed = moveSpeed;
            this.isLocalPosition = isLocalPosition;
            this.isLerpMovement = isLerpMovement;

            if (!this.isLerpMovement) {
                // Начальная позиции
                this.startPosition = this.isLocalPosition ? this.GetHashTransform ().localPosition : this.GetHashTransform ().position;
                // Вектор направления
                Vector3 vectorToTarget = moveTo - this.startPosition;
                // A zero-length vector normalizes to zero, so a move to the current position never
                // advances and relies on the stop-distance check instead.
                this.moveVector = vectorToTarget.normalized;
                // Немного ускорим процесс движения
                this.moveSpeedFactor = 500f;
                // Стартовый квадрат расстояния
                this.sqrStartMagnitude = vectorToTarget.sqrMagnitude;
            }

            // Отключаем все предыдущие конрутины
            StopCoroutine ("MovingTo");

            // Отмечаем прошлый процесс перемещения как прерванный
            this.DispatchInteraption ();

            // Статут движения
            this.isMoving = false;

            // Set before StartCoroutine, because the coroutine may finish within that call; the
            // previous move has already been reported by DispatchInteraption above.
            this.isMoving = true;
            // Fires before the coroutine takes its first step, so it always precedes OnMovingStop.
            if (this.OnMovingStart != null) {
                this.OnMovingStart (this);
            }
            // Выполняем первую конрутину для перемещения к target            
            StartCoroutine ("MovingTo", moveTo);
        }

        /// <summary>
        /// Останавливает перемещение объекта.
        /// </summary>
        public void MoveToStop ()
        {
            // Отмечаем прошлый процесс перемещения как прерванный
            this.DispatchInteraption ();
            // Cleared after dispatch, otherwise DispatchInteraption would see no active move and
            // stay silent.
            this.isMoving = false;
            StopCoroutine ("MovingTo");
        }

        /// <summary>
        /// Вызывает все зарегистрированные события для оповещения о прерывании сервиса перемещения.
        /// </summary>
        private void DispatchInteraption ()
        {
            // Fires only while a move is in progress, so stopping an idle or finished mover raises
            // nothing.
            if (this.isMoving && this.OnMovingInterruption != null) {
                this.OnMovingInterruption (this);
            }
        }

        /// <summary>
        /// Получает текущее растояние от объекта до указанной цели перемещения.
        /// </summary>
        /// <param name="target">Цель перемещения</param>
        /// <returns>Расстояние от объекта до цели перемещения</returns>
        private float GetCurrentDistance (Vector3 target)
        {
            return this.isLocalPosition
                                    ? Vector3.Distance (this.GetHashTransform ().localPosition, target)
                                    : Vector3.Distance (this.GetHashTransform ().position, target);
        }

        /// <summary>
        /// Выполняет перемещение объекта по target координатам.
        /// </summary>
        /// <param name="target">Указанные координаты</param>
        private IEnumerator MovingTo (Vector3 target)
        {
            // If the object already lies within stopDistance the loop is skipped and the target is
            // snapped and OnMovingStop raised at once.
            float currentDistance = this.GetCurrentDistance (target);

            while (currentDistance > this.GetStopDistance()) {

				// Holds the move while the game is paused, finished or not yet started, without
				// counting the wait toward the move.
				while (Project.Gameplay.Paused || Project.Gameplay.Finished || !this.gameManager.IfGameStarted()) {
					yield return null;
				}
				
                // Обновляем текущее расстояние
                currentDistance = this.GetCurrentDistance (target);

                // Обработка движения в локальных координатах
                if (this.isLocalPosition) {
                    // Lerp covers the fraction moveSpeed * deltaTime of the remaining gap, e.g.
                    // speed 1 at 60 fps closes about 1.7% per frame, so it slows near the target
                    // and ends only through stopDistance.
                    if (this.isLerpMovement) {
                        // Движение в режиме Lerp
                        this.GetHashTransform ().localPosition = Vector3.Lerp (this.GetHashTransform ().localPosition, target, this.moveSpeed * Time.deltaTime);
                    } else {
                        // Обычный режим (без применения Lerp), расчитываем позицию к которой нужно перейти и меняем её
                        this.GetHashTransform ().localPosition = this.GetHashTransform ().localPosition + new Vector3 (this.moveVector.x, this.moveVector.y, this.moveVector.z) * this.moveSpeed * this.moveSpeedFactor * Time.deltaTime;

                        /* Из-за разных перододичностей кадров, маленький перевес в погрешностях означает что объект вышел из под контроля (перепрыгнул с коридорами)
                         * Это происходит по причине неточных измерений Time.deltaTime (неточное время между циклами), поэтому мы запаиваем его через следующую
                         * проверку. Она будет верна пока не будут превышены все коридоры.
                         */
                        // Если объект дальше чем его старт, то мы его запаиваем цель назначения (повышение стабильности движения)
                        if (this.sqrStartMagnitude < (this.GetHashTransform ().localPosition - this.startPosition).sqrMagnitude) {
                            // Leaving here skips the final yield, so the snap to the target
                            // happens in the same frame as the overshoot.
                            break;
                        }
                    }
                }
                // Обработка движения в глобальных координатах
                else {
                    if (this.isLerpMovement) {
                        // Движение в режиме Lerp
                        this.GetHashTransform ().position = Vector3.Lerp (this.GetHashTransform ().position, target, this.moveSpeed * Time.deltaTime);
                    } else {
                        // Обычный режим (без применения Lerp), расчитываем позицию к которой нужно перейти и меняем её
                        this.GetHashTransform ().position = this.GetHashTransform ().position + new Vector3 (this.moveVector.x, this.moveVector.y, this.moveVector.z) * this.moveSpeed * this.moveSpeedFactor * Time.deltaTime;

                        /* Из-за разных перододичностей кадров, маленький перевес в погрешностях означает что объект вышел из под контроля (перепрыгнул с коридорами)
                         * Это происходит по причине неточных измерений Time.deltaTime (неточное время между циклами), поэтому мы запаиваем его через следующую
                         * проверку. Она будет верна пока не будут превышены все коридоры.
                         */
                        // Если объект дальше чем его старт, то мы его запаиваем цель назначения (повышение стабильности движения)
                        if (this.sqrStartMagnitude < (this.GetHashTransform ().position - this.startPosition).sqrMagnitude) {
                            break;
                        }
                    }
                }
                // The distance tested by the loop was measured before this frame's step, so one
                // extra frame may run after reaching the target.
                yield return null;
            }

            // Строго следим, чтобы объект был возведён в точные координаты цели при перемещении
            if (this.isStrictly) {
                if (this.isLocalPosition) {
                    this.GetHashTransform ().localPosition = target;
                } else {
                    this.GetHashTransform ().position = target;
                }
            }

            // Not reached when the coroutine is stopped from outside, so OnMovingStop fires only
            // for completed moves.
            this.isMoving = false;
            if (this.OnMovingStop != null) {
                this.OnMovingStop (this);
            }
        }

        /// <summary>
        /// Отключение строгого режима перемещения объекта.
        /// \details Его можно отключить для увеличения плавности перемещения объекта.
        /// </summary>
        public void DisableStrictlyMode ()
        {
            this.isStrictly = false;
        }

        /// <summary>
        /// Включение строгого режима перемещения объекта.
        /// </summary>
        public void EnableStrictlyMode ()
        {
            this.isStrictly = true;
        }

        /// <summary>
        /// Получение ссылки на трансформ объекта.
        /// </summary>
        /// <returns>Ссылка объекта на трансформация</returns>
        private Transform GetHashTransform ()
        {
            // Caches on first use; the null-coalescing check is a plain reference test, not
            // Unity's destroyed-object check.
            return this.hashTransform ?? (this.hashTransform = this.transform);
        }

        /// <summary>
        /// Установка новой скорости перемещения.
        /// </summary>
        /// <param name="moveSpeed">Новая скорость перемещения</param>
        public void SetMoveSpeed (float moveSpeed)
        {
            this.moveSpeed = moveSpeed;
        }

        /// <summary>
        /// Возвращает текущую скорость перемещения.
        /// </summary>
        /// <returns>Текущая скорость перемещения</returns>
        public float GetMoveSpeed ()
        {
            return this.moveSpeed;
        }

        /// <summary>
        /// Установка новой стоп дистанции
        /// </summary>
        /// <param name="stopDistance">Новая стоп дистанция</param>
        public void SetStopDistance (float stopDistance)
        {
            // Read each loop pass, so a change takes effect on a move already running.
            this.stopDistance = stopDistance;
        }

        /// <summary>
        /// Возвращает текущую стоп дистанцию.
        /// </summary>
        /// <returns>Текущая стоп дистанция</returns>
        public float GetStopDistance ()
        {
            return this.stopDistance;
        }
    }
}
