/*
 * Copies the scene loader's progress into a ProgressView every frame while a load is running. The
 * view is found under the progress object at Start. If there is no progress object, or it has no
 * view, nothing is updated.
 */
using UnityEngine;
using Project.Controllers;
using Project.Services;

namespace Project.Views
{
    public class LoadingProgressView : MonoBehaviour
    {
        [SerializeField]
        private GameObject progress;

        private ProgressView _view;

        void Start()
        {
            if (progress != null)
            {
                _view = progress.GetComponentInChildren<ProgressView>();
            }
            UpdateView();
        }

        void Update()
        {
            UpdateView();
        }

        private void UpdateView()
        {
            if (SceneLoader.Loading && _view != null)
            {
                _view.SetProgress(SceneLoader.CurrentRequest.Progress);
            }
        }
    }
}
