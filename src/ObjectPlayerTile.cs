/*
 * Player subtype whose constructor and Start only defer to ObjectPlayer.
 */
using UnityEngine;

public class ObjectPlayerTile : ObjectPlayer
{    
	/// <summary>
	///  public methods
	/// </summary>
    public ObjectPlayerTile()
        : base()
    {

    }
	
	protected override void Start()
	{
		
        base.Start();

	}
}
