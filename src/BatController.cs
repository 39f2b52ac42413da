/*
 * Counts down bats as they wake and reports when the last bat present at the first wake has woken,
 * for the achievement check in Bat.
 */
using UnityEngine;

public class BatController : MonoBehaviour
{
	private int 		batNumber;
	
	private bool		inited	= false;
		
	void Start()
	{
		batNumber = 0;
		inited = false;
	}
	
	void Init()
	{
		Bat[] bats = FindObjectsOfType( typeof( Bat ) ) as Bat[];
		batNumber = bats.Length;
	}
	
	public bool BatWakedUp()
	{
		if( inited == false )
		{
			Init();
			inited = true;
		}
		
		--batNumber;
		if( batNumber == 0 )
		{
			return true;
		}
		return false;
	}
}
