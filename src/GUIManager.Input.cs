using UnityEngine;

public abstract partial class GUIManager
{
    /// <summary>
    /// True while the screen is switched on and the input lock is below its limit.
    /// </summary>
    public bool IsInputEnabled
    {
        get { return IsEnabled && IsUnderLimit(); }
    }

    /// <summary>
    /// True while the screen is switched on, whatever the input lock.
    /// </summary>
    public bool IsSwitchedOn
    {
        get { return IsEnabled; }
    }

    /// <summary>
    /// True while the input lock is at or above this screen's limit, for example under an open page.
    /// </summary>
    public bool InputBlocked
    {
        get { return !IsUnderLimit(); }
    }

    /// <summary>
    /// Shows or hides the renderers of every object below parent.
    /// </summary>
    protected void SetChildrenVisible(Transform parent, bool visible)
    {
        foreach (Transform child in parent)
        {
            Renderer childRenderer = child.gameObject.GetComponent<Renderer>();
            if (childRenderer != null)
                childRenderer.enabled = visible;
            SetChildrenVisible(child, visible);
        }
    }
}
