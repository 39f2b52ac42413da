/*
 * Tracks graves emptied by hits and hands them out to specters looking for a home. Graves are
 * handed out only after every grave in the scene has been emptied, each at most once and picked at
 * random.
 */
using UnityEngine;
using System.Collections;

public class GraveController : MonoBehaviour
{
	private	int						numberOfGraves;
	private int						addedGraves;
	
	private bool					allGravesWereEmpty;
	
	private ArrayList				emptyGraves	= new ArrayList();
		
	void Start()
	{
		numberOfGraves	= 0;
		addedGraves 	= 0;
		emptyGraves		= new ArrayList();
		allGravesWereEmpty = false;
	}
	
	public GameObject GetEmptyGrave()
	{
		if( allGravesWereEmpty && emptyGraves.Count > 0)
		{
			int i = Random.Range(0, emptyGraves.Count);
			GameObject grave = emptyGraves[i] as GameObject;
			emptyGraves.RemoveAt(i);
			return grave;
		}
		
		return null;
	}
	
	public ArrayList GetAllEmptyGraves()
	{
		return emptyGraves;
	}
	
	public bool AddEmptyGrave(GameObject grave)
	{
		// The total is read lazily on the first hit; with 4 graves, for example, the fourth
		// AddEmptyGrave returns true and unlocks handing out.
		if( numberOfGraves == 0 )
		{
			Grave[] graves = FindObjectsOfType( typeof( Grave )) as Grave[];
			numberOfGraves  = graves.Length;
		}
		
		emptyGraves.Add(grave);
		
		addedGraves += 1;
		if( addedGraves == numberOfGraves )
		{
			allGravesWereEmpty = true;
			
			return true;
		}
		return false;
	}
	
	public void GraveWasOwned(GameObject grave)
	{
		Grave g = grave.GetComponent<Grave>();
		
		if( g != null )
		{
			g.CallSkeleton();
		}
		
	}
}
