using UnityEngine;

public partial class Mine
{
	/// <summary>
	/// Sets the mine's upgrade level; each level widens the blast by extraRadius times
	/// damageRadius, so level 0 keeps damageRadius as it is.
	/// </summary>
	public void Initialize(int level)
	{
		radiusFactor = 1f + extraRadius * level;
	}
}
