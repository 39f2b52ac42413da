/*
 * Snaps a wall to the left or right screen edge at Start, keeping its y and z.
 */
using UnityEngine;

public class CastleWall : MonoBehaviour
{
    public bool right;

    void Start()
    {
        CastleBonusManager castleBonusManager = FindObjectOfType(typeof(CastleBonusManager)) as CastleBonusManager;
        // The edge is taken at depth 1 and shifted inward by half the renderer width, plus the
        // manager's bound x; for example, edge x -5, half-width 0.5 and bound 0 give -4.5.
        if (right == false)
        {
            Vector3 lowerLeftWorld = Camera.mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 1));
            transform.position = new Vector3(lowerLeftWorld.x + renderer.bounds.extents.x + castleBonusManager.theMinSceneBonusBound.x, transform.position.y, transform.position.z);
        }
        else
        {
            Vector3 upperRightWorld = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 1));
            transform.position = new Vector3(upperRightWorld.x - renderer.bounds.extents.x + castleBonusManager.theMaxSceneBonusBound.x, transform.position.y, transform.position.z);
        }
    }
}
