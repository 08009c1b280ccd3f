/*
 * Keeps a completion amount for each profile in a three-slot array, plus a full-screen flag.
 * Profiles are numbered from 1, so each accessor first checks that the number lies in
 * 1..ScriptMain.PROFILE_COUNT and then uses slot n-1.
 */
using UnityEngine;

public class DataGlobal : MonoBehaviour {
	public int[] profileCompletion = new int[3];
	public bool fullScreen = true;
	
	// Use this for initialization
	void Start () {

	}
	
	void Awake () {
		
	}
	
	
	public int GetProfileCompletion(int profileNumber) {
		
		// A number outside the range reads as 0, and the setters ignore it, so the array is never
		// indexed with it.
		if(profileNumber <= ScriptMain.PROFILE_COUNT && profileNumber > 0)
			return profileCompletion[profileNumber - 1];
		else
			return 0;
	}
	
	public void SetProfileCompletion(int profileNumber, int completionAmount) {
		
		if(profileNumber <= ScriptMain.PROFILE_COUNT && profileNumber > 0)
			profileCompletion[profileNumber - 1] = completionAmount;
	}
	
	public void IncrementProfileCompletion(int profileNumber, int completionAmount) {
		if(profileNumber <= ScriptMain.PROFILE_COUNT && profileNumber > 0)
		{
			int profileComp = profileCompletion[profileNumber - 1];
			profileComp += completionAmount;
			profileCompletion[profileNumber - 1] = profileComp;
		}
	}
}
