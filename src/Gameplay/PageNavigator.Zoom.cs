using UnityEngine;

namespace Gameplay
{
    public sealed partial class PageNavigator
    {
        /// <summary>
        /// Starts from the table zoom, so the first ApplyZoom scales relative to a real value.
        /// </summary>
        private void Start()
        {
            ResetZoom();
        }

        /// <summary>
        /// Multiplies the target's scale by factor; callers pass relative steps.
        /// </summary>
        private void ScaleTransform(Transform target, float factor)
        {
            target.localScale = target.localScale * factor;
        }
    }
}
