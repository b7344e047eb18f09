/*
 * Opens a mail draft with a fixed address and subject.
 */
using UnityEngine;

public class sendEmail : MonoBehaviour {

	public void send() {
		string email = "feedback@studio.example";
		string subject = MyEscapeURL("Ragdoll Push Suggestion");
		Application.OpenURL("mailto:" + email + "?subject=" + subject);
	}

	string MyEscapeURL (string url)
	{
		// EscapeURL encodes spaces as +, which mailto does not read as a space, so they are
		// changed to %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
