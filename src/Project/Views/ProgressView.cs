/*
 * Base for views that display a progress value. It only stores the last value set, and subclasses
 * read it to draw.
 */
using UnityEngine;

namespace Project.Views
{
    using Progresses;

    public abstract class ProgressView : MonoBehaviour, IProgress
    {
        float _progress;

        #region IProgress implementation
        public virtual float GetProgress()
        {
            return _progress;
        }

        public virtual void SetProgress(float value)
        {
            _progress = value;
        }
        #endregion
    }
}
