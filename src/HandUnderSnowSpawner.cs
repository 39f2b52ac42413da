/*
 * Keeps up to maxHands hands under the snow, each at a random free marker place among the
 * spawner's children. Each physics step drops entries whose hand is gone, and once nextSpawn
 * passes it spawns a hand and draws the next time from spawnInterval.
 */
using UnityEngine;
using System.Collections;

public class HandUnderSnowSpawner : Spawner
{
	public int maxHands = 2;
    public GameObject theHandUnderSnow;
    public Vector2 spawnInterval;
    float nextSpawn;

    ArrayList hands = new ArrayList();

    HandUnderSnowPlace[] childrenHandPlaces;

	void Start () 
	{
        childrenHandPlaces = GetComponentsInChildren<HandUnderSnowPlace>();

        // The first spawn waits an extra 5 s, e.g. interval (2, 4) at time 0 gives 7 to 9 s.
        nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + Time.time + 5f;
    }
	
	void FixedUpdate () 
	{
        if (!isSpawning)
			return;
		
        for (int i = 0; i < hands.Count; i++)
        {
            Hand hand = (Hand)hands[i];
            // A destroyed GameObject compares equal to null under Unity's operator, which is how
            // finished hands are found.
            if (hand.hand == null)
            {
                hands.Remove(hand);
                // Steps back so the entry shifted into slot i is checked too.
                i--;
            }
        }
        if (hands.Count < maxHands && nextSpawn < Time.time)
        {
            nextSpawn = Random.Range(spawnInterval.x, spawnInterval.y) + Time.time;
            hands.Add(SpawnHand());
        }
		
	}
    
    Hand SpawnHand()
    {
		GameObject hand = Instantiate(theHandUnderSnow) as GameObject;
        
        int index = -1;
		bool placeTaken = false;
		
		// Redraws until no live hand holds the index; the loop ends only when a place is free, so
		// there must be more places than live hands.
		do 
		{
			placeTaken = false;
			// The int upper bound is excluded, so every place can be drawn.
			index = Random.Range(0, childrenHandPlaces.Length);
			
			foreach (Hand spawnedHand in hands)
			{
				if (spawnedHand.indexPlace == index)
				{
					placeTaken = true;
					break;
				}
			}
		} while(placeTaken);
		
        hand.transform.parent = childrenHandPlaces[index].transform;
        hand.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Either a half turn about Y or none.
        hand.transform.localRotation = Quaternion.Euler(0.0f, Random.value > 0.5f ? 180 : 0, 0.0f);
        
        return new Hand(hand, index);
    }
    
    /// <summary>
    /// Pairs a hand with its place index so that place stays reserved while the hand lives.
    /// </summary>
    struct Hand
    {
        public int indexPlace;
        public GameObject hand;

        public Hand(GameObject hand, int indexPlace)
        {
            this.hand = hand;
            this.indexPlace = indexPlace;
        }
    }
}
