/*
 * Counts windows per house (1 to 3) on the first break and then counts them down, returning true
 * on the break that empties a house.
 */
using UnityEngine;

public class WindowWickedController : MonoBehaviour
{
	private int numberOfWindowsHouse1;
	private int numberOfWindowsHouse2;
	private int numberOfWindowsHouse3;
	
	private bool inited = false;

	private void Init()
	{
		WindowWicked[] windowWickeds = FindObjectsOfType( typeof( WindowWicked ) ) as WindowWicked[];
		
		foreach(WindowWicked windowWicked in windowWickeds)
		{
			switch( windowWicked.houseNumber )
			{
				case 1: ++numberOfWindowsHouse1; break;
				case 2: ++numberOfWindowsHouse2; break;
				case 3: ++numberOfWindowsHouse3; break;
				default:
					break;
			}
		}
	}
	
	public bool WindowBreaked( int houseNumber )
	{
		if( inited == false )
		{
			Init();
			inited = true;
		}
		
		// For a house with 3 windows the count goes 2, 1, 0, so only the third break there returns
		// true; house numbers outside 1 to 3 always return false.
		switch( houseNumber )
		{
		case 1: 
			--numberOfWindowsHouse1;
			if( numberOfWindowsHouse1 == 0 )
			{
				return true;
			} break;
		case 2: 
			--numberOfWindowsHouse2; 
			if( numberOfWindowsHouse2 == 0 )
			{
				return true;
			} break;
		case 3: 
			--numberOfWindowsHouse3; 
			if( numberOfWindowsHouse3 == 0 )
			{
				return true;
			} break;
		default:
				break;
		}
		return false;
	}
}
