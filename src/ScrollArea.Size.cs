using UnityEngine;

public partial class ScrollArea
{
    /// <summary>
    /// The length of the content along the scroll axis: the span of all renderers below root.
    /// </summary>
    private float GetLevelSize(Transform root)
    {
        float min = float.MaxValue;
        float max = float.MinValue;
        foreach (Renderer contentRenderer in root.GetComponentsInChildren<Renderer>())
        {
            min = Mathf.Min(min, contentRenderer.bounds.min[_axis]);
            max = Mathf.Max(max, contentRenderer.bounds.max[_axis]);
        }
        return max > min ? max - min : 0f;
    }
}
