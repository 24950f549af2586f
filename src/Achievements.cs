/*
 * Reports progress on an achievement to the social service and logs any report that does not
 * succeed.
 */
using UnityEngine;

public static class Achievements {

	public static void Unlock (string id, double progress) {
		Social.ReportProgress (id, progress, success => {
			if (!success) {
				Debug.Log ("Achievement not reported: " + id);
			}
		});
	}
}
