/*
 * Checks the Title scene: the first tap fetches texts from a local HTTP server and stores them
 * before the tutorial opens, later taps count plays and load Main, and the title characters and
 * background move. Serve starts that server and points the WEBTEXT_URL environment variable at it;
 * the test that uses it disposes the listener at the end of its using block.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class TitleTests : PlayerTest {
	/// <summary>Serves "&lt;name&gt; from the web" for every name.txt on this machine.</summary>
	static HttpListener Serve() {
		// Port 0 lets the system pick a free port; the TcpListener is stopped after its port is
		// read so HttpListener can bind it.
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		string site = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
		port.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(site);
		listener.Start();
		Task.Run(() => {
			while (listener.IsListening) {
				HttpListenerContext call = listener.GetContext();
				// The reply is the path's file name without extension plus " from the web", so a
				// request for /ad.txt gets "ad from the web".
				byte[] body = Encoding.UTF8.GetBytes(Path.GetFileNameWithoutExtension(call.Request.Url.AbsolutePath) + " from the web");
				call.Response.OutputStream.Write(body);
				call.Response.Close();
			}
		});
		Environment.SetEnvironmentVariable("WEBTEXT_URL", site);
		return listener;
	}

	[Fact]
	public void FirstTapSavesTheWebTextsAndGoesToTheTutorial() {
		using (HttpListener web = Serve()) {
			// At 0.7 seconds the scene is still Title; the extra 0.6 seconds is when it reaches
			// Tutorial.
			Play("Title", "wait 0.2", "send Common TransitionScean", "wait 0.5");
			Assert.Equal("Title", Application.loadedLevelName);
			Play(null, "wait 0.6");
		}
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal("ad from the web", PlayerPrefs.GetString("TEXT_AD"));
		Assert.Equal("point from the web", PlayerPrefs.GetString("TEXT_POINT"));
		Assert.Equal("caption from the web", PlayerPrefs.GetString("TEXT_CAPTION"));
		Assert.Equal("god from the web", PlayerPrefs.GetString("TEXT_GOD"));
		// A first run leaves the play count at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("KEY_PLAY_COUNT"));
	}

	[Fact]
	public void LaterTapsCountThePlayAndGoToMain() {
		// A stored count of 1 becomes 2 after the tap.
		PlayerPrefs.SetInt("KEY_PLAY_COUNT", 1);
		string log = Play("Title", "wait 0.2", "send Common TransitionScean", "wait 1.1");
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_PLAY_COUNT"));
		Assert.Contains("Loaded scene Main", log);
	}

	[Fact]
	public void StudioLinkOpensItsPage() {
		Assert.Contains("OpenURL: http://studio.example/", Play("Title", "send Common OpenMivanixSite"));
	}

	[Fact]
	public void CharactersAreDressedByNumberAndPutBackFromTheFloor() {
		Play("Title", "wait 0.1");
		foreach (int n in new[] { 3, 12, 25 }) {
			Assert.Equal("pockle" + n, Find<Renderer>("Stage/TitlePockle" + n + "/BODY").material.mainTexture.name);
		}
		GameObject pockle = GameObject.Find("Stage/TitlePockle12");
		TitleCharacterMotion motion = pockle.GetComponent<TitleCharacterMotion>();
		// Speed 4 and a position far below the floor make the motion log its fall message and put
		// the character back at local (0, 1, 0).
		motion.speed = 4;
		pockle.transform.position = new Vector3(2, -6, 1);
		string log = Play(null, "wait 0.1");
		Assert.Contains("落ちたよ", log);
		Assert.Equal(new Vector3(0, 1, 0).ToString(), pockle.transform.localPosition.ToString());
		// Every tenth second a new random speed may be drawn, so the animator follows the motion's.
		Assert.Equal(motion.speed, pockle.GetComponent<Animator>().GetFloat("Speed"));
	}

	[Fact]
	public void BackgroundScrollsWithTime() {
		Play("Title", "wait 2");
		Vector2 offset = Find<Renderer>("Background").material.mainTextureOffset;
		// The offset grows at 0.1 per second with y mirroring x, so at Time.time 2 it would be
		// (0.2, -0.2).
		Assert.Equal(Time.time * 0.1f, offset.x, 0.0001f);
		Assert.Equal(-offset.x, offset.y);
	}
}
