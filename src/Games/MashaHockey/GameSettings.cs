/*
 * Serializable settings groups for the hockey game: puck speed, where conveyor pucks are placed
 * and where they move, round length, scoring and bonus spawn intervals. These classes hold data
 * only and have no behavior.
 */
using System;
using UnityEngine;

namespace Games.MashaHockey
{

    [Serializable]
    public class PuckSettings
    {
        [Tooltip("Скорость движения шайбы")]
        public float speed;
    }

    [Serializable]
    public class ConveyorSettings
    {
        [Tooltip("Панель в которой конвейер создает шайбы")]
        public Transform parent;
        [Tooltip("Позиция на которую перемещаются шайбы с конвейера")]
        public Transform target;
        [Tooltip("Позиция шайб на конвейере")]
        public Vector3 puckPossition = new Vector3(0f, -395f, -71f);
    }

    [Serializable]
    public class GameSettings
    {
        [Tooltip("Время игрового процесса (По умолчанию)")]
        public float time;
        [Tooltip("Добавочные очки за забитую шайбу")]
        public int scoreValue;
        /// <summary>
        /// Time added when a clock bonus is picked up, in the same units as the round time.
        /// </summary>
        [Tooltip("Добавочное время при поднятии бонуса")]
        public float bonusClockValue;
        [Tooltip("Добавочные очки при поднятии бонуса")]
        public int bonusStarValue;

        /// <summary>
        /// The three interval counts below work as described in their tooltips: a value of 5 marks
        /// every fifth puck.
        /// </summary>
        [Tooltip("Зкаждая 'instGoldPuckWhen' шайба - золотая шайба")]
        public int instGoldPuckWhen;
        [Tooltip("Зкаждая 'instStarBonusWhen' шайба - бонус звезда")]
        public int instStarBonusWhen;
        [Tooltip("Зкаждая 'instClockBonusWhen' шайба - бонус часы")]
        public int instClockBonusWhen;
        
    }
}
