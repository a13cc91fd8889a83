using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the signed-in player's id, name and picture link to the game's server.
/// </summary>
public class SendEmailData : MonoBehaviour {

	public void SendMyData() {
		StartCoroutine(PostMyData());
	}

	private IEnumerator PostMyData() {
		WWWForm form = new WWWForm();
		form.AddField("id", GameConstants.MyPlayerID);
		form.AddField("name", GameConstants.myName);
		form.AddField("image", GameConstants.myProfileImgLink);
		WWW req = new WWW(GameConstants.SendData_Link, form);
		yield return req;

		if(req.error == null)
			Debug.Log("SendMyData: " + req.text);
		else
			Debug.Log("SendMyData error: " + req.error);
	}
}
