/*
 * Hides the assigned object while a parental gate is open and shows it again after it closes. It
 * listens to ParentalGate.OnActivate only while this component is enabled.
 */
using UnityEngine;

namespace Project.Parental
{
    public class ParentalGateBlocker : MonoBehaviour
    {
        [SerializeField] private GameObject blockObj = null;

        private void Start()
        {
        }

        private void OnEnable()
        {
            ParentalGate.OnActivate += HandleGateActivate;
        }

        private void OnDisable()
        {
            ParentalGate.OnActivate -= HandleGateActivate;
        }

        private void HandleGateActivate(bool value)
        {
            if (null != blockObj)
            {
                blockObj.SetActive(!value);
            }
        }

    }
}
