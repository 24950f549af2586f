using UnityEngine;

/// <summary>
/// Adds this object's transform to the level journal list in Start, so Level.manager must already
/// exist by then.
/// </summary>
public class JournalTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Level.manager.journal.Add(transform);

	}

}
