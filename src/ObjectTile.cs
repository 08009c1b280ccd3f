using UnityEngine;

/// <summary>
/// A floor tile of the level grid. Blocking and sprite sorting come from ObjectBase; the tile type
/// tells movers what they stand on (water makes the player swim).
/// </summary>
public class ObjectTile : ObjectBase
{
	public TILE_TYPE tileType = TILE_TYPE.FLOOR;
}
