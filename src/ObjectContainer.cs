using UnityEngine;

/// <summary>
/// This instantly-dynamic class lets us stick any transform in its boundaries (grey boundaries/box collider)
/// It was intended for parenting a light to a tile and maybe a highlight
/// But it doesn't work, so ignore it
/// </summary>
public class ObjectContainer : ObjectBase {
	
	public GameObject containerObject = null;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
	}

	public void SetObject(GameObject setObject)
	{
		containerObject = setObject;
	}
	
	public GameObject GetObject()
	{
		return(containerObject);
	}
}
