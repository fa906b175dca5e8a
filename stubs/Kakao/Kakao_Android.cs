// Stand-in for the Kakao SDK's Android bridge: messages and story posts are recorded and printed.
using System.Collections.Generic;
using UnityEngine;

public static class Kakao_Android
{
	public static readonly List<string> sent = new List<string>();
	public static void sendMsg(string id, string msg, int type, string templateId, string executeUrl, string image, string senderNick, string score)
	{
		sent.Add(id + ": " + msg);
		EngineHost.output("[kakao message] to " + id + ": " + msg);
	}
	public static void postStory(string imagePath, string body)
	{
		sent.Add("story: " + body);
		EngineHost.output("[kakao story] " + body);
	}
}
