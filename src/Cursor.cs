using UnityEngine;

public class Cursor : MonoBehaviour
{
	/// <summary>
	/// Finds the Cursor by component first and by object name "Cursor" second; does nothing when
	/// neither exists.
	/// </summary>
	public static void Activate(bool enable) {
		Cursor cursor = FindObjectOfType(typeof(Cursor)) as Cursor;
		GameObject curObj = cursor != null ? cursor.gameObject : null;
		if(curObj != null) {
			// Toggling the whole object hides or shows the cursor and all its children.
			curObj.active = enable;
		} else {
			// обработка когда этот объект получили явно по имени, как правило для .NET да и вообще - лучше избежать этого варианта прямо нафик
			curObj = GameObject.Find("Cursor");
			if (curObj)
			{
				curObj.active = enable;
			}
		}
	}
	
	public static GameObject GetGameObjectInstance() {
		Cursor cursor = FindObjectOfType(typeof(Cursor)) as Cursor;
		GameObject curObj = cursor != null ? cursor.gameObject : null;
		if (curObj != null)
		{
			return curObj;
		}
		else
		{
			// обработка когда этот объект получили явно по имени, как правило для .NET да и вообще - лучше избежать этого варианта прямо нафик
			return GameObject.Find("Cursor");
		}

	}

	public static Cursor GetInstance() {
		GameObject curObj = GetGameObjectInstance();
		if(curObj == null) {
			return null;
		}
		// Null when the object found by name has no Cursor component.
		return curObj.GetComponent<Cursor>();
	}

}
