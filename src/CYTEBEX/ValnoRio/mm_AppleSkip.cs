/*
 * On Start, passes its serialized skip amount (default 1) to the airplane rules' SkipAmount once.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio {
public class mm_AppleSkip : MonoBehaviour {
    [SerializeField]
    private int amountToSkip = 1;
    private mm_AirplaneGameRules _rules;
	// Use this for initialization
	void Start () {
        _rules = (mm_AirplaneGameRules)mm_basicGameRules.inst;
        _rules.SkipAmount(amountToSkip);
	}
}
}
