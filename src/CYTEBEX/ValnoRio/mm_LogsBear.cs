/*
 * Shows bearLogs modulo 6 carried logs in the bear's hands. With bearLogs at 8, hands 0 and 1 are
 * active. handsLogs needs at least six entries.
 */
using UnityEngine;

using Project;

namespace CYTEBEX.ValnoRio {
	public class mm_LogsBear : MonoBehaviour {
		public GameObject[] handsLogs;
		private mm_LogsGameRules game;

		void Start() {
			game = (mm_LogsGameRules)mm_basicGameRules.inst;
		}

		void Update() {
            if (Gameplay.Context != null)
            {
                for (int i = 0; i < 6; i++)
                {
                    handsLogs[i].SetActive((game.bearLogs%6f > i));
                }
            }
		}
	}
}
