/*
 * Conversation steps for levels 13 and up, each a coroutine that reads or writes named game
 * variables, may trigger effects, then yields true once.
 */
using System.Collections;
using System.Collections.Generic;

public partial class CompiledScriptsGame : CompiledScriptsBase
{
    public IEnumerator conv_13_06_gate1()
    {
        // Only the exact value "0" takes the A branch; any other value, including empty, goes to
        // B.
        if (Get("Stanley_Dead") == "0") Goto("conv_13_06_gate1_A");
        else Goto("conv_13_06_gate1_B");
        yield return true;
    }
    public IEnumerator conv_13_06_gate1_A_1()
    {
        Set("Stanley_Dead", "1");
        yield return true;
    }
    public IEnumerator conv_13_11_painting_alphonse_post_2()
    {
        yield return true;
    }
    public IEnumerator conv_13_11_painting_alphonse_w_pre_1()
    { 
	    ScriptMenuGame.instance.DialogShake(.25f, .15f, .15f); 
	    ScriptMain.instance.managerAudio.PlayAudio("sfx_werewolf_roar"); 
	    yield return true; 
    }
    public IEnumerator conv_safe_13_11_1()
    { 
	    // The room completes only on a second call: the first sets "1", the next moves it to "2"
	    // and marks the room complete.
	    if (Get("13_11_room_complete") == "1") 
	    { 
		    Set("13_11_room_complete", "2"); 
		    ScriptMain.instance.SetCurrentRoomComplete(); 
	    } 
	    else
	    { 
		    Set("13_11_room_complete", "1");
	    } 
	    yield return true; 
    }
    public IEnumerator conv_90_look_warpentrance_1()
    { 
	    yield return true; 
    }
} // class CompiledScriptsGame
