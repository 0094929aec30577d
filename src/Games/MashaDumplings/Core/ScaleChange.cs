using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using BRITETIX_Timer = Games.MashaBerries.Core.BRITETIX_Timer;

namespace Games.MashaDumplings.Core
{
    /// <summary>
    /// Обеспечивает алгоритмы изменения ширины и высоты трансформа.
    /// </summary>
    public class ScaleChange : MonoBehaviour
    {
        /// <summary>
        /// Прототип делегат для события наступления определённого этапа.
        /// </summary>
        /// <param name="script">Скрипт вызвавший событие</param>
        public delegate void ScaleChangeAction(ScaleChange script);
        /// <summary>
        /// Событие наступает после начала изменения скейла
        /// </summary>
        public event ScaleChangeAction OnBeginAction;
        /// <summary>
        /// Событие наступает после завершения целевой задачи
        /// </summary>
        public event ScaleChangeAction OnEndAction;
        /// <summary>
        /// Событие наступает после прерывания из вне целевой задачи
        /// </summary>
        public event ScaleChangeAction OnInterruptionAction;

        /// <summary>
        /// Параметры задачи
        /// </summary>
        private Settings settings;
        /// <summary>
        /// Таймер изминения скейла
        /// </summary>
        private BRITETIX_Timer scaleChangeTimer = null;
        /// <summary>
        /// Флаг-активатор прерывания
        /// Если задача будет прервано из вне, то она моментально будет деактивирована
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// Целевой трансформ
        /// </summary>
        private Transform hashTransform;
        /// <summary>
        /// Целевой ректтрансформ
        /// </summary>
        private RectTransform hashRectTransform;

        /// <summary>
        /// Перечисление доступных типов объектов для изменнения их параметров
        /// </summary>
        private enum ObjectType
        {
            Transform,
            RectTransform
        }
        /// <summary>
        /// Текущий тип объекта для изминения его размера
        /// </summary>
        private ObjectType objectType;

        /// <summary>
        /// Контейнер параметров задачи
        /// </summary>
        private class Settings
        {
            public Vector2 fromScale;
            public Vector2 toScale;
            public bool useTimeForCalculationSpeed;
            public float speed;
            public bool stricktFitnessToFinalScaleOnlyForConstantSpeed;
            public bool isLerp;
        }

        /// <summary>
        /// Запускает задачу изменения скейла трансформа в ручную
        /// </summary>
        /// <param name="transform">Целевой трансформ</param>
        /// <param name="toScale">До какого размера нужно перейти</param>
        /// <param name="useTimeForCalculationSpeed">Использовать время или переменную 'speed' для расчёта скорости</param>
        /// <param name="speed">Время / скорость изминения скейла</param>
        /// <param name="stricktFitnessToFinalScaleOnlyForConstantSpeed">Строго вернуть указанный скейл</param>
        /// <param name="isLerp">Использовать Lerp алгоритм или обычный</param>
        public ScaleChange Activate (Transform transform, Vector2 fromScale, Vector2 toScale, bool useTimeForCalculationSpeed, float speed, bool stricktFitnessToFinalScaleOnlyForConstantSpeed, bool isLerp)
        {
            this.objectType = ObjectType.Transform;
            this.hashTransform = transform;
            return this.Activate (fromScale, toScale, useTimeForCalculationSpeed, speed, stricktFitnessToFinalScaleOnlyForConstantSpeed, isLerp);
        }
        /// <summary>
        /// Запускает задачу изменения скейла ректтрансформа в ручную
        /// </summary>
        /// <param name="rectTransform">Целевой ректтрансформ</param>
        /// <param name="toScale">До какого размера нужно перейти</param>
        /// <param name="useTimeForCalculationSpeed">Использовать время или переменную 'speed' для расчёта скорости</param>
        /// <param name="speed">Время / скорость изминения скейла</param>
        /// <param name="stricktFitnessToFinalScaleOnlyForConstantSpeed">Строго вернуть указанный скейл</param>
        /// <param name="isLerp">Использовать Lerp алгоритм или обычный</param>
        public ScaleChange Activate (RectTransform rectTransform, Vector2 fromScale, Vector2 toScale, bool useTimeForCalculationSpeed, float speed, bool stricktFitnessToFinalScaleOnlyForConstantSpeed = true, bool isLerp = false)
        {
            this.objectType = ObjectType.RectTransform;
            this.hashRectTransform = rectTransform;
            return this.Activate (fromScale, toScale, useTimeForCalculationSpeed, speed, stricktFitnessToFinalScaleOnlyForConstantSpeed, isLerp);
        }

        /// <summary>
        /// Both public overloads set objectType and the target first, so the switch in the
        /// coroutine reads the matching reference.
        /// </summary>
        private ScaleChange Activate (Vector2 fromScale, Vector2 toScale, bool useTimeForCalculationSpeed, float speed, bool stricktFitnessToFinalScaleOnlyForConstantSpeed, bool isLerp)
        {
            // Возвращаем трансформ в начальное состояние
            this.Deactivate ();

            // Сохраняем новые параметры
            this.settings = new Settings () {
                fromScale = fromScale,
                toScale = toScale,
                useTimeForCalculationSpeed = useTimeForCalculationSpeed,
                speed = speed,
                stricktFitnessToFinalScaleOnlyForConstantSpeed = stricktFitnessToFinalScaleOnlyForConstantSpeed,
                isLerp = isLerp,
            };
            this.isActive = true;
            if (useTimeForCalculationSpeed) {
                // Here speed is a duration in seconds for the timer rather than a rate.
                this.scaleChangeTimer = new BRITETIX_Timer().Wait(this.settings.speed);
            }
            // Вызываем колбек, что конрутина запущена и трансформ перешёл в состояние изменения скейла
            if (this.OnBeginAction != null) {
                // Raised before the coroutine starts, so handlers see the settings already stored.
                this.OnBeginAction (this);
            }
            // Запускаем конрутину изменения скейла
            this.StartCoroutine ("ScaleChangeUpdate");
            // Возвращяем эту задачу
            return this;
        }

        /// <summary>
        /// Отменяет изменения скейла трансформа на временной основе.
        /// </summary>
        public ScaleChange Deactivate ()
        {
			if (this.isActive) {
				if (this.OnInterruptionAction != null) {
					this.OnInterruptionAction (this);
				}
				this.StopCoroutine ("ScaleChangeUpdate");
				this.isActive = false;
			}
            return this;
        }

        /// <summary>
        /// Конрутина, выполняющая изменение ширины и высоты трансформа объекта
        /// </summary>
        private IEnumerator ScaleChangeUpdate ()
        {
            // Only the timed mode changes the size; otherwise the loop idles until Deactivate,
            // which also stops this coroutine before the ending code runs.
            while (this.isActive) {
                // Если используем динамичную скорость - варьируем её зависимо от времени 'speed'
                if (this.settings.useTimeForCalculationSpeed) {
					// Size is a straight interpolation, e.g. from (1,1) to (2,2) at 0.25 gives
					// (1.25,1.25); the percent is clamped to 1 and ends the loop.
					float percent = (float)this.scaleChangeTimer.GetPercentInDouble();
					if (percent >= 1f) {
						percent = 1f;
						this.isActive = false;
					}
					
					switch (this.objectType) {
						case ObjectType.Transform: this.hashTransform.localScale = this.settings.fromScale + (this.settings.toScale - this.settings.fromScale) * percent; break;
						// For a RectTransform the values are written to sizeDelta, so they are
						// pixel sizes rather than scale factors.
						case ObjectType.RectTransform: this.hashRectTransform.sizeDelta = this.settings.fromScale + (this.settings.toScale - this.settings.fromScale) * percent; break;
					}
				}
                yield return null;
            }

            // Если нам нужно чтобы после Update конрутина остановилась на указанном размере
            if (this.settings.stricktFitnessToFinalScaleOnlyForConstantSpeed) {
                switch (this.objectType) {
                    case ObjectType.Transform: this.hashTransform.localScale = this.settings.toScale; break;
                    case ObjectType.RectTransform: this.hashRectTransform.sizeDelta = this.settings.toScale; break;
                }
            }
            if (this.OnEndAction != null) {
                this.OnEndAction (this);
            }
        }
    }
}
