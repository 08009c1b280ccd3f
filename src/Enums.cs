/*
 * Shared enumerations for movement directions, player forms and animation states, releases,
 * interactive object kinds and trigger action kinds. Several enums end in NONE or TOTAL members
 * that the trigger classes use as "unset" markers. Several also declare alias members that reuse
 * another member's value.
 */
using UnityEngine;

/// <summary>
/// The triggers treat NONE as a collider on the tile itself and the four sides as adjacent
/// colliders. TOTAL marks a direction not yet seen.
/// </summary>
public enum DIRECTION
{
	LEFT		= 0,
	RIGHT		= 1,
	UP			= 2,
	DOWN		= 3,
	NONE		= 4,
	TOTAL		= 5
}

public enum PLAYER_FORM
{
	HUMAN		= 0,
	WOLF		= 1,
	NONE		= 2,
	/// <summary>
	/// LUCAS shares value 0 with HUMAN, so a switch cannot list both as separate cases, and
	/// ToString on 0 may return either name.
	/// </summary>
	LUCAS		= HUMAN
}

public enum PLAYER_STATE
{
	STAND					= 0,
	WALK					= 1,
	PUSH					= 2,
	TRANSFORM_WOLF			= 3,
	TRANSFORM_HUMAN			= 4,
	PULL					= 5,
	WINDOW_IN				= 6,
	DIVE					= 7,
	SURFACE					= 8,
	DIG						= 9,
	SWIPE_BEGIN				= 10,
	INTERACT_BEGIN			= 11,
	INTERACT_END			= 12,
	INTERACT_SHORT_BEGIN	= 13,
	INTERACT_SHORT_END		= 14,
	INTERACT_FAIL_BEGIN		= 15,
	INTERACT_FAIL_END		= 16,
	SCAN_BEGIN				= 17,
	SCAN_LOOP				= 18,
	SCAN_END				= 19,
	IDLE					= 20,
	WINDOW_OUT				= 21,
	HEADSHAKE				= 22,
	SWIPE_END				= 23,
	INTERACT_CONTROL_BEGIN	= 24,
	INTERACT_CONTROL_END	= 25,
	INTERACT_MID			= 26,
	PULL_FAILING			= 27,
	SUCCESS_DANCE			= 28,
	HIT						= 29,
	DIE						= 30,
	DEAD					= 31,
	MIRROR_IN				= 32,
	MIRROR_OUT				= 33,
	MIRROR_TRAPPED			= 34,
	NONE					= 35,
	// Tested by scene code but never entered by ObjectPlayer.
	BOSSFIGHT_BEGIN			= 36,
	BOSSFIGHT_RESUME		= 37,
	THAW					= 38,
	FALL					= 39,
	CAGED_ENTER				= 40,
	CAGED_LEAVE				= 41,
	// Using a control panel (TRANSFORM) and a wolf's refusal (INTERACT_FAIL).
	TRANSFORM				= INTERACT_CONTROL_BEGIN,
	INTERACT_FAIL			= HEADSHAKE
}

public enum RELEASE_NUMBER
{
	LAUNCH					= 0,
	TREASURY_UPDATE			= 1,
	TOTAL					= 2

}

/// <summary>
/// TOTAL equals 26, the count of members before it, including NONE.
/// </summary>
public enum OBJECT_GAME_TYPE
{
	BATTERY					= 0,
	BATTERY_SLOT			= 1,
	HAND_SCANNER_DOOR		= 2,
	MOONLIGHT_INSIDE		= 3,
	MOONLIGHT_OUTSIDE		= 4,
	TRANSFORM_WOLF			= 5,
	TRANSFORM_LUCAS			= 6,
	ONE_WAY_DOOR			= 7,
	ONE_WAY_DOOR_LOCKED		= 8,
	LOCK_PICK_DOOR			= 9,
	BRIDGE					= 10,
	CONTROL_PANEL			= 11,
	CRATE					= 12,
	PRESSURE_SWITCH			= 13,
	LASER_BAR				= 14,
	WINDOW					= 15,
	SAFE					= 16,
	JUNK_PILE				= 17,
	DIRT_MOUND				= 18,
	CRATE_HEAVY				= 19,
	DIVE_POINT				= 20,
	SPLIT_MIRROR			= 21,
	INVENTORY				= 22,
	BUBBLE					= 23,
	SIGN					= 24,
	NONE					= 25,
	TOTAL					= 26
}

public enum ACTION_TYPE
{
	PLAYER_ENTER		= 0,
	PLAYER_EXIT			= 1,
	FACE_ACTION1		= 2,
	FACE_ACTION2		= 3,
	STAND_ACTION1		= 4,
	STAND_ACTION2		= 5,
	OBJECT_GAME_ENTER	= 6,
	OBJECT_GAME_EXIT	= 7,
	LOAD				= 8,
	RESET				= 9,
	NEXT_ACTION			= 10,
	PLAYER_FACE			= 11,
	NONE				= 12,
	/// <summary>
	/// Alias for value 0, so an action receiving PLAYER_ENTER cannot tell the two names apart.
	/// </summary>
	TRIGGER_ENTER		= PLAYER_ENTER,
}
