using UnityEngine;

namespace Gameplay
{
    public sealed partial class PageNavigator
    {
        /// <summary>
        /// Multiplies the target's scale by factor; callers pass relative steps.
        /// </summary>
        private void ScaleTransform(Transform target, float factor)
        {
            target.localScale = target.localScale * factor;
        }
    }
}
