// Stand-in for the SocialConnector plug-in (not the real one): the phone's share sheet is not
// rebuilt; Share prints what would be shared.
using System;

public class SocialConnector {
	public static void Share(string text, string url, string textureUrl) {
		Console.WriteLine("Share: " + text + " | " + url + " | " + textureUrl);
	}
}
