/*
 * Pins the transform to a point on the tk2dCamera screen extents, recomputed at Start and every
 * frame so it follows changes in the extents. The anchor's integer value, checked against
 * ValueTable numbers, picks the edges; Offset is added and Z is kept.
 */
using UnityEngine;
using Gameplay;

public class CornerFix : MonoBehaviour
{
    public TextAnchor Anchor = (TextAnchor)ValueTable.GetInt(348);
    public Vector2 Offset = Vector2.zero;
    
    private Vector3 position = Vector3.zero;
    
    private void Start()
    {
        Fix();
    }
    
    private void Update()
    {
        Fix();
    }
    
    private void Fix()
    {
        // Anchor modulo a table value picks the min or max X edge; a matching remainder adds the
        // extent width divided by a table value.
        float x = (int)Anchor % ValueTable.GetInt(300) < ValueTable.GetInt(304) ? tk2dCamera.inst.ScreenExtents.xMin : tk2dCamera.inst.ScreenExtents.xMax;
        float offsetX = (int)Anchor % ValueTable.GetInt(308) == ValueTable.GetInt(312) ? (tk2dCamera.inst.ScreenExtents.xMax - tk2dCamera.inst.ScreenExtents.xMin) / ValueTable.GetFloat(316) : ValueTable.GetFloat(320);
        
        position.x = x + offsetX + Offset.x;
        
        // Same scheme vertically, using integer division of the anchor instead of modulo.
        float y = (int)Anchor / ValueTable.GetInt(324) < ValueTable.GetInt(328) ? tk2dCamera.inst.ScreenExtents.yMin : tk2dCamera.inst.ScreenExtents.yMax;
        float offsetY = (int)Anchor / ValueTable.GetInt(332) == ValueTable.GetInt(336) ? (tk2dCamera.inst.ScreenExtents.yMax - tk2dCamera.inst.ScreenExtents.yMin) / ValueTable.GetFloat(340) : ValueTable.GetFloat(344);
        
        position.y = y + offsetY + Offset.y;  
        
        position.z = transform.position.z;
        
        // Assigns only on change, sparing a transform write each frame.
        if(transform.position != position)
            transform.position = position;
                
    }
}
