using UnityEngine;

public class kvButton : MonoBehaviour
{
}
