/*
 * Feeds the player's rank progress into a progress view, once at Start and then every second. If
 * no view is assigned, it looks for one among its children.
 */
using UnityEngine;

namespace Project.Progresses
{
    public class PlayerRankProgress : MonoBehaviour
    {
        [SerializeField]
        Views.ProgressView view;

        void Start()
        {
            if(view == null)
            {
                view = GetComponentInChildren<Views.ProgressView>();
            }
            UpdateView();
            InvokeRepeating("UpdateView", 1f, 1f);
        }

        void UpdateView()
        {
            if(view != null)
            {
                view.SetProgress(App.Player.GetRankProgress());
            }
        }
    }
}
