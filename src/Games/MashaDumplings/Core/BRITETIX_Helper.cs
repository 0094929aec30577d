using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Games.MashaDumplings.Core
{
    /// <summary>
    /// Static helpers for logging, time values, instancing under a parent and searching children by
    /// name.
    /// </summary>
    public static class BRITETIX_Helper
    {
        /// <summary>
        ///     Message in the Log.
        /// </summary>
        /// <param name="value">Text.</param>
        public static void Log(object value)
        {
            // A null value throws here, since ToString is called on it.
            Debug.Log(value.ToString());
        }

        public static Boolean InArray(object value, object[] array)
        {
            // Compares with Equals; a null array throws ArgumentNullException.
            return array.Contains(value);
        }
        /// <summary>
        ///     Возвращает текущее время в MS.
        /// </summary>
        public static Double GetCurrentTimeInMs()
        {
            // Milliseconds since the Unix epoch, measured in UTC, with the fraction kept.
            return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }
        /// <summary>
        ///     Возвращает текущее время в секундах.
        /// </summary>
        public static Double GetCurrentTimeInS()
        {
            // Rounded down to whole seconds: 1500999.7 ms gives 1500.
            return Math.Floor(GetCurrentTimeInMs() / 1000);
        }
        /// <summary>
        ///     Возвращает день года с 01 января с 01 Января
        /// </summary>
        public static Int32 GetDayOfYear()
        {
            // Taken from the local date: 1 on the first day of the year, up to 366 in a leap year.
            return DateTime.Today.DayOfYear;
        }
        /// <summary>
        ///     Создает копию объекта.
        /// </summary>
        /// <param name="target">Объект который нужно скопировать</param>
        /// <param name="parent">Новый родитель</param>
        public static Transform Instantiate(Transform target, Transform parent)
        {
            // Placed at the parent's origin.
            return Instantiate(target, parent, Vector3.zero, true);
        }
        /// <summary>
        ///     Создает копию объекта.
        /// </summary>
        /// <param name="target">Объект который нужно скопировать</param>
        /// <param name="parent">Новый родитель</param>
        /// <param name="position">Позиция</param>
        public static Transform Instantiate(Transform target, Transform parent, Vector3 position)
        {
            // The position is taken as local to parent.
            return Instantiate(target, parent, position, true);
        }
        /// <summary>
        ///     Создает копию объекта.
        /// </summary>
        /// <param name="target">Объект который нужно скопировать</param>
        /// <param name="parent">Новый родитель</param>
        /// <param name="position">Позиция</param>
        /// <param name="isLocalPosition">Локальная позиция</param>
        public static Transform Instantiate(Transform target, Transform parent, Vector3 position, Boolean isLocalPosition)
        {
            // A null target only logs a warning, and execution continues. The local scale is saved
            // before SetParent and restored after, because SetParent keeps the world size: a
            // prefab at scale 1 under a parent at scale 2 would become 0.5, and is put back to 1.
            if (null == target)
            {
                Debug.LogWarning("target Не должен быть равен null.");
            }
            //Создать объект
            var go = UnityEngine.Object.Instantiate(target) as Transform;
            if (null == go)
            {
                return null;
            }
            //Запомнить размеры
            var scale = go.localScale;
            //Применить нового родителя
            go.SetParent(parent);
            //Вернуть размер на место
            go.localScale = scale;
            // Set after parenting, so a local position is relative to the new parent.
            if (isLocalPosition)
            {
                go.localPosition = position;
            }
            else
            {
                go.position = position;
            }
            return go;
        }
        /// <summary>
        ///     Ищет на сцене указанные объекты во всех дочерних объектах target.
        /// </summary>
        /// <param name="target">Родительский объект в котором будет вестись поиск.</param>
        /// <param name="name">Имя объекта который необходимо найти.</param>
        public static List<Transform> FindChildrenByName(Transform target, String name)
        {
            var children = new List<Transform>();
            // -1 is never reached, since levels start at 0 and only grow, so the whole subtree is
            // searched.
            FindChildrenByName(children, target, name, -1, 0);
            return children;
        }
        /// <summary>
        ///     Ищет на сцене указанные объекты во всех дочерних объектах target.
        /// </summary> 
        /// <param name="target">Родительский объект в котором будет вестись поиск.</param>
        /// <param name="name">Имя объекта который необходимо найти.</param>
        /// <param name="maxLevel">Максимальное количество уровней для поиска.</param>
        public static List<Transform> FindChildrenByName(Transform target, String name, Int32 maxLevel)
        {
            var children = new List<Transform>();
            FindChildrenByName(children, target, name, maxLevel, 0);
            return children;
        }
        /// <summary>
        ///     Ищет на сцене указанные объекты во всех дочерних объектах target.
        /// </summary>
        /// <param name="target">Родительский объект в котором будет вестись поиск.</param>
        /// <param name="name">Имя объекта который необходимо найти.</param>
        /// <param name="maxLevel">Максимальное количество уровней для поиска.</param>
        /// <param name="level">Текущий уровень.</param>
        private static void FindChildrenByName(List<Transform> children, Transform target, String name, Int32 maxLevel, Int32 level)
        {
            // Level 0 is target itself and is never matched; maxLevel 1 covers direct children
            // only, and 0 finds nothing. All matches are collected depth-first in sibling order,
            // including ones nested inside another match.
            if (0 != level)
            {
                if (target.name == name)
                {
                    children.Add(target);
                }
            }
            if (level == maxLevel)
            {
                return;
            }
            for (var i = 0; i < target.childCount; ++i)
            {
                FindChildrenByName(children, target.GetChild(i), name, maxLevel, level + 1);
            }
        }
        /// <summary>
        ///     Ищет на сцене указанные объекты во всех дочерних объектах target.
        /// </summary>
        /// <param name="target">Родительский объект в котором будет вестись поиск.</param>
        /// <param name="name">Имя объекта который необходимо найти.</param>
        public static Transform FindChildByName(Transform target, String name)
        {
            return FindChildByName(target, name, -1, 0);
        }
        /// <summary>
        ///     Ищет на сцене указанные объекты во всех дочерних объектах target.
        /// </summary>
        /// <param name="target">Родительский объект в котором будет вестись поиск.</param>
        /// <param name="name">Имя объекта который необходимо найти.</param>
        /// <param name="maxLevel">Максимальное количество уровней для поиска.</param>
        public static Transform FindChildByName(Transform target, String name, Int32 maxLevel)
        {
            return FindChildByName(target, name, maxLevel, 0);
        }
        /// <summary>
        ///     Ищет на сцене указанные объекты во всех дочерних объектах target.
        /// </summary>
        /// <param name="target">Родительский объект в котором будет вестись поиск.</param>
        /// <param name="name">Имя объекта который необходимо найти.</param>
        /// <param name="maxLevel">Максимальное количество уровней для поиска.</param>
        /// <param name="level">Текущий уровень.</param>
        private static Transform FindChildByName(Transform target, String name, Int32 maxLevel, Int32 level)
        {
            // Returns the first match depth-first, so a deep match under an earlier sibling wins
            // over a direct child that comes later; returns null when none is found.
            if (0 != level)
            {
                if (target.name == name)
                {
                    return target;
                }
            }
            if (level == maxLevel)
            {
                return null;
            }
            for (var i = 0; i < target.childCount; ++i)
            {
                var child = FindChildByName(target.GetChild(i), name, maxLevel, level + 1);
                if (null != child)
                {
                    return child;
                }
            }
            return null;
        }
    }
}
