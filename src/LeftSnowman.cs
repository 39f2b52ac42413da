using UnityEngine;

/// <summary>
/// Snowman who must live at the left part of the GameScene
/// </summary>
public class LeftSnowman : MonoBehaviour
{
    
}
