/*
 * Base for components that hold conversation scripts as coroutine methods in compiledScripts,
 * keyed by name. RunScript stores the given ScriptConversation and runs the named script as a
 * nested coroutine. The helper methods below forward to that stored conversation, so they act on
 * the caller's conversation and depend on RunScript having set it first. Values are read and
 * written through ScriptMain.instance. The helpers fall into three groups: value access, jumps to
 * call IDs (fixed or chosen at random), and turning map IDs on, off or off forever.
 */
using UnityEngine;
using System.Collections;

public class CompiledScriptsBase : MonoBehaviour
{
	// delegate for compiled script
	protected delegate IEnumerator CompiledScriptDelegate();
	
	protected ScriptConversation scriptConversation;
	
	/// <summary>
	/// Maps a script name to its CompiledScriptDelegate; a value of any other type makes the cast
	/// in RunScript throw.
	/// </summary>
	protected Hashtable compiledScripts = new Hashtable();
	
	protected virtual void Awake()
	{
	}
	
	void Start()
	{
	}

	public IEnumerator RunScript( ScriptConversation scriptConv, string scriptName )
	{
		// Stored before the lookup, so the conversation is replaced even when the name is unknown.
		scriptConversation = scriptConv;

		if ( compiledScripts.Contains( scriptName ) )
		{
			CompiledScriptDelegate script = ( CompiledScriptDelegate )( compiledScripts[ scriptName ] );
			// Waiting on the nested coroutine makes RunScript finish only when the script itself
			// finishes.
			yield return StartCoroutine( script.Invoke() );
		}
		else
			yield return true;
	}
	
	#region Script Functions
	
	protected void Set( string ID, string value )
	{
		ScriptMain.instance.Set( ID, value );
	}

	protected string Get( string ID )
	{
		string val = ScriptMain.instance.Get( ID );
		// A missing or empty value reads as "0", so a flag that was never set compares as zero.
		if ( val == null || val.Length <= 0 )
			return "0";
		
		return val;
	}
	
	// should only be called when a random set of choices is made that wasn't made by the choices command
	protected void ClearChoices()
	{
		// Forwards straight to the stored conversation; see the comment above for when to call it.
		scriptConversation.ClearChoices();
	}
	
	// goto the given call ID
	protected void Goto( string ID )
	{
		scriptConversation.Goto( ID );
	}
	
	// pick a random Goto call ID
	protected void GotoRand( string ID )
	{
		// With a single ID there is nothing to choose, so this jumps straight to it.
		scriptConversation.Goto( ID );
	}
	protected void GotoRand( string ID1, string ID2 )
	{
		// Integer Random.Range excludes its upper bound, so this yields 0 or 1 with equal chance.
		// Each overload below uses its ID count as the bound, giving every ID the same chance.
		int randNum = Random.Range( 0, 2 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else
			scriptConversation.Goto( ID2 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3 )
	{
		int randNum = Random.Range( 0, 3 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else
			scriptConversation.Goto( ID3 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3, string ID4 )
	{
		int randNum = Random.Range( 0, 4 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else if ( randNum == 2 )
			scriptConversation.Goto( ID3 );
		else
			scriptConversation.Goto( ID4 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3, string ID4, string ID5 )
	{
		int randNum = Random.Range( 0, 5 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else if ( randNum == 2 )
			scriptConversation.Goto( ID3 );
		else if ( randNum == 3 )
			scriptConversation.Goto( ID4 );
		else
			scriptConversation.Goto( ID5 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3, string ID4, string ID5, string ID6 )
	{
		int randNum = Random.Range( 0, 6 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else if ( randNum == 2 )
			scriptConversation.Goto( ID3 );
		else if ( randNum == 3 )
			scriptConversation.Goto( ID4 );
		else if ( randNum == 4 )
			scriptConversation.Goto( ID5 );
		else
			scriptConversation.Goto( ID6 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3, string ID4, string ID5, string ID6, string ID7 )
	{
		int randNum = Random.Range( 0, 7 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else if ( randNum == 2 )
			scriptConversation.Goto( ID3 );
		else if ( randNum == 3 )
			scriptConversation.Goto( ID4 );
		else if ( randNum == 4 )
			scriptConversation.Goto( ID5 );
		else if ( randNum == 5 )
			scriptConversation.Goto( ID6 );
		else
			scriptConversation.Goto( ID7 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3, string ID4, string ID5, string ID6, string ID7, string ID8 )
	{
		int randNum = Random.Range( 0, 8 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else if ( randNum == 2 )
			scriptConversation.Goto( ID3 );
		else if ( randNum == 3 )
			scriptConversation.Goto( ID4 );
		else if ( randNum == 4 )
			scriptConversation.Goto( ID5 );
		else if ( randNum == 5 )
			scriptConversation.Goto( ID6 );
		else if ( randNum == 6 )
			scriptConversation.Goto( ID7 );
		else
			scriptConversation.Goto( ID8 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3, string ID4, string ID5, string ID6, string ID7, string ID8, string ID9 )
	{
		int randNum = Random.Range( 0, 9 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else if ( randNum == 2 )
			scriptConversation.Goto( ID3 );
		else if ( randNum == 3 )
			scriptConversation.Goto( ID4 );
		else if ( randNum == 4 )
			scriptConversation.Goto( ID5 );
		else if ( randNum == 5 )
			scriptConversation.Goto( ID6 );
		else if ( randNum == 6 )
			scriptConversation.Goto( ID7 );
		else if ( randNum == 7 )
			scriptConversation.Goto( ID8 );
		else
			scriptConversation.Goto( ID9 );
	}
	protected void GotoRand( string ID1, string ID2, string ID3, string ID4, string ID5, string ID6, string ID7, string ID8, string ID9, string ID10 )
	{
		// The largest possible value, 9, falls through to the final else and picks ID10.
		int randNum = Random.Range( 0, 10 );
		if ( randNum == 0 )
			scriptConversation.Goto( ID1 );
		else if ( randNum == 1 )
			scriptConversation.Goto( ID2 );
		else if ( randNum == 2 )
			scriptConversation.Goto( ID3 );
		else if ( randNum == 3 )
			scriptConversation.Goto( ID4 );
		else if ( randNum == 4 )
			scriptConversation.Goto( ID5 );
		else if ( randNum == 5 )
			scriptConversation.Goto( ID6 );
		else if ( randNum == 6 )
			scriptConversation.Goto( ID7 );
		else if ( randNum == 7 )
			scriptConversation.Goto( ID8 );
		else if ( randNum == 8 )
			scriptConversation.Goto( ID9 );
		else
			scriptConversation.Goto( ID10 );
	}

	// go to choices without deactivating map
	protected void GotoChoices()
	{
		// Forwards directly to the conversation's GotoChoices with no other work here.
		scriptConversation.GotoChoices();
	}

	// enable given map IDs
	protected void On( string ID1 )
	{
		// Each On, Off and OffForever overload packs its one to four IDs, in the order given, into
		// a new array for the conversation.
		scriptConversation.On( new string[] { ID1 } );
	}

	protected void On( string ID1, string ID2 )
	{
		scriptConversation.On( new string[] { ID1, ID2 } );
	}

	protected void On( string ID1, string ID2, string ID3 )
	{
		scriptConversation.On( new string[] { ID1, ID2, ID3 } );
	}

	protected void On( string ID1, string ID2, string ID3, string ID4 )
	{
		scriptConversation.On( new string[] { ID1, ID2, ID3, ID4 } );
	}

	// disable given map IDs with scene cleanup
	protected void Off( string ID1 )
	{
		// Off and OffForever differ only in which conversation method receives the array.
		scriptConversation.Off( new string[] { ID1 } );
	}

	protected void Off( string ID1, string ID2 )
	{
		scriptConversation.Off( new string[] { ID1, ID2 } );
	}

	protected void Off( string ID1, string ID2, string ID3 )
	{
		scriptConversation.Off( new string[] { ID1, ID2, ID3 } );
	}

	protected void Off( string ID1, string ID2, string ID3, string ID4 )
	{
		scriptConversation.Off( new string[] { ID1, ID2, ID3, ID4 } );
	}

	// disable given map IDs forever
	protected void OffForever( string ID1 )
	{
		scriptConversation.OffForever( new string[] { ID1 } );
	}

	protected void OffForever( string ID1, string ID2 )
	{
		scriptConversation.OffForever( new string[] { ID1, ID2 } );
	}

	protected void OffForever( string ID1, string ID2, string ID3 )
	{
		scriptConversation.OffForever( new string[] { ID1, ID2, ID3 } );
	}

	protected void OffForever( string ID1, string ID2, string ID3, string ID4 )
	{
		scriptConversation.OffForever( new string[] { ID1, ID2, ID3, ID4 } );
	}
	
	#endregion
}
