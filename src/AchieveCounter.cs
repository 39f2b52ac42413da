/*
 * Records per-level secret achievements as PlayerPrefs integer flags and counts them. Each key is
 * an enum member's name plus a level suffix: the suffix is empty for E01L00 and "E02L00" for
 * E02L00. SetAchievePassed, the Passed counters and ClearAchivements must all build keys the same
 * way, or they will not find each other's flags. SetAchievePassed first checks whether the flag
 * was already set. It then plays a star and, only on a first pass, a flying key, and finally
 * stores 1. HallOfFame reads the passed and total counts for its achievement line.
 */
using System;
using UnityEngine;

public class AchieveCounter : Enemy 
{
	/// <summary>
	/// Appended to each E01L00 member name to form its key, so changing either suffix would stop
	/// the code from finding flags already saved under the old keys.
	/// </summary>
	public static string levelE01L00AddString = string.Empty;
	public static string levelE02L00AddString = "E02L00";
	
 	/// <summary>
 	/// A member's name, not its number, forms the stored key, so renaming a member loses its saved
 	/// state; the totals are simply the member counts.
 	/// </summary>
 	public enum Achieves_E01L00 {
		ShootInGopher = 0,
		ShootTransformer = 1,
		ShootInWindow1 = 2,
		ShootInWindow2 = 3,
		ShootInWindow3 = 4,
		ShootInCat1 = 5,
		ShootInCat2 = 6,
		ShootInCat3 = 7,
		ShootInSnowMamont = 8,
		DefrostMamont = 9,
		ShootInMamont = 10,
		ShootInSanta = 11,
		OpenGreenPresent = 12,
		FindAlien = 13,
		ShootInButton = 14,
		ShootinLocator = 15,
		ShootInTnT = 16,
		ShootInUFO = 17,
		ShootInStar = 18,
		CompliteHarmony = 19,
		ShootInAllFlag = 20,
		ShootInOwl = 21,
		ShootInCastleOwner = 22
	};
	
	public enum Achieves_E02L00 {
		SkullsOnFences = 0,
		Zeppeline = 1,
		EclipseStars = 2,
		EclipseChanisOnGraves = 3,
		EclipseHitTheMoon = 4,
		EclipseMoonFalls = 5,
		EclipseKillAllSkeletons = 6,
		DogSpit = 7,
		CastleFree = 8,
		CoffinEyes = 9,
		Hunny = 10,
		Bee1234 = 11,
		PrisonerFreedom = 12,
		Gramophone = 13,
		DarkGopher = 14,
		WickedCannon = 15,
		WindowsInHouse1 = 16,
		WindowsInHouse2 = 17,
		WindowsInHouse3 = 18,
		BirdWithBombFly = 19,
		BirdWithBombBomb = 20,
		BirdFromNest = 21,
		Artefact1 = 22,
		Artefact2 = 23,
		Artefact3 = 24,
		Artefact4 = 25,
		AllMiceOnTree = 26
	};

	/// <summary>
	/// Walks each enum's values by position up to the member count, deleting one key per member
	/// with the same suffix rule the setters use.
	/// </summary>
	public static void ClearAchivements() { 
		System.Array values = Enum.GetValues(typeof(Achieves_E01L00));
		for(int i = 0; i < TotalAchievesE01L00(); i++) {
			// E01L00's keys are the bare enum names: its suffix is empty.
			PlayerPrefs.DeleteKey(values.GetValue(i).ToString());
		}
		
		values = Enum.GetValues(typeof(Achieves_E02L00));
		for(int i = 0; i < TotalAchievesE02L00(); i++) {
			PlayerPrefs.DeleteKey(values.GetValue(i).ToString() + levelE02L00AddString);
		}
	}

	//Transform parent layer
	public static Transform findLayerTransform(GameObject obj) {
		// Climbs from the parent, not from obj itself, to the first ancestor with a Parallax
		// component; if none is found it returns obj's own transform, so the result is never null.
		Transform parTr = obj.transform.parent;
		while(parTr != null) {
			if(parTr.GetComponent("Parallax") != null) {
				break;
			}
			parTr = parTr.parent;
		}
		
		return parTr == null ? obj.transform : parTr;
	}
	
	/// <summary>
	/// The star plays every time; the key prefab is spawned only when achivePassed is true, which
	/// the callers pass when the flag was not yet set.
	/// </summary>
	private static void SecretAnimation(GameObject obj, bool achivePassed) {
		Transform parTr = findLayerTransform(obj);
	
		//fire a star
		GameObject prtObj = new GameObject();
		prtObj.transform.position = obj.transform.position;
		//set a parent for a star
		prtObj.transform.parent = parTr;
		ParticleFactory.ShowParticle(prtObj, ParticleType.STAR);
		Destroy(prtObj, 2.0f);

		//key
		if(achivePassed) {
			GameObject newKeyObj = Instantiate(Resources.Load("SecretKey"), obj.transform.position, Quaternion.identity) as GameObject;
			if(parTr != null) {
				newKeyObj.transform.parent = parTr;	
			}
			AnimationClip clip = new AnimationClip();
			AnimationCurve curvePosX, curvePosY, curvePosZ;
			float duration = 0.3f;
			// sign is -1 or 1, so the key drifts 0.4 left or right and rises 0.3 over 0.3 s, with
			// z held 0.5 below its start.
			int sign = UnityEngine.Random.Range(-1.0f, 1.0f) < 0 ? -1 : 1;
			curvePosX = AnimationCurve.Linear(0.0f, newKeyObj.transform.localPosition.x, duration, newKeyObj.transform.localPosition.x + 0.4f*sign);
			curvePosY = AnimationCurve.Linear(0.0f, newKeyObj.transform.localPosition.y, duration, newKeyObj.transform.localPosition.y + 0.3f);
			curvePosZ = AnimationCurve.Linear(0.0f, newKeyObj.transform.localPosition.z - 0.5f, duration, newKeyObj.transform.localPosition.z - 0.5f);
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curvePosX);
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curvePosY);
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curvePosZ);
			clip.wrapMode = WrapMode.Once;
			newKeyObj.animation.AddClip(clip, "moveKey");
			newKeyObj.animation.Play("moveKey");
			// Destroyed at the clip's duration, so the key disappears as soon as its move ends.
			Destroy(newKeyObj, duration);
		}
	}
	
	
	//LEVEL E01L00
	public static void SetAchievePassed(Achieves_E01L00 key, GameObject obj) {
		// The passed check must run before SetInt, or the key would never appear; a repeat call
		// for the same key shows only the star.
		SecretAnimation(obj, !IsAchievePassed(GetLevelE01L00KeyString(key)));
		PlayerPrefs.SetInt(GetLevelE01L00KeyString(key), 1);
	}
	
	private static string GetLevelE01L00KeyString(Achieves_E01L00 key) {
		return key.ToString() + levelE01L00AddString;
	}
	
	//LEVEL E02L00
	public static void SetAchievePassed(Achieves_E02L00 key, GameObject obj) {
		SecretAnimation(obj, !IsAchievePassed(GetLevelE02L00KeyString(key)));
		PlayerPrefs.SetInt(GetLevelE02L00KeyString(key), 1);
	}
	
	private static string GetLevelE02L00KeyString(Achieves_E02L00 key) {
		return key.ToString() + levelE02L00AddString;
	}
	
	/// <summary>
	/// A key counts as passed only if it exists and holds a non-zero value.
	/// </summary>
	private static bool IsAchievePassed(string key) {
		if(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) != 0) {
			return true;
		}
		return false;
	}
	
	public static int TotalAchievesE01L00() {
		System.Array values = Enum.GetValues(typeof(Achieves_E01L00));
		return values.Length;
	}
	
	public static int TotalAchievesE02L00() {
		System.Array values = Enum.GetValues(typeof(Achieves_E02L00));
		return values.Length;
	}

	public static int PassedAchievesE01L00() {
		System.Array values = Enum.GetValues(typeof(Achieves_E01L00));
		return PassedAchieves(values, levelE01L00AddString);
	}
	
	public static int PassedAchievesE02L00() {
		System.Array values = Enum.GetValues(typeof(Achieves_E02L00));
		return PassedAchieves(values, levelE02L00AddString);
	}

	/// <summary>
	/// Same test as IsAchievePassed, applied to every member with the level suffix; e.g. 3 flags
	/// set out of 27 E02L00 members returns 3.
	/// </summary>
	private static int PassedAchieves(System.Array arr, string level) {
		int ret = 0;
		for(int i = 0; i < arr.Length; i++) {
			if(PlayerPrefs.HasKey(arr.GetValue(i).ToString()+level) && PlayerPrefs.GetInt(arr.GetValue(i).ToString()+level) != 0) {
				ret++;
			}
		}
		return ret;
	}
}
