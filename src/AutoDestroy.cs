using UnityEngine;

/// <summary>
/// Lets an animation event remove the object it is attached to once the clip ends.
/// </summary>
public class AutoDestroy : MonoBehaviour {
	//clsn animation'un en sonunda öldürmek için eklendi
	public void DestroyIt()
	{
		Destroy(gameObject);
	}
}
