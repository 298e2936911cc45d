// Stand-in for the Facebook Unity SDK (a sign-in service): not the real SDK. FB.Init completes, FB.Login logs
// in and grants the scopes asked for, FB.API answers /me/permissions with the granted ones and takes posts,
// FB.Feed answers without error, FB.Canvas.Pay (billing) always answers unpaid. As the SDK does, every call
// returns first and answers on the next frame (Player.NextFrame); each prints a "[Facebook] ..." line to
// standard output when it is made.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isGameShown);

	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
		POST
	}

	public class FBResult
	{
		private readonly string text;
		private readonly string error;

		public FBResult(string text, string error = null)
		{
			this.text = text;
			this.error = error;
		}

		public string Error
		{
			get { return error; }
		}

		public string Text
		{
			get { return text; }
		}
	}

	public static class FB
	{
		private static bool isLoggedIn = false;
		private static readonly List<string> grantedScopes = new List<string>();
		private static int lastId = 0;

		public static bool IsLoggedIn
		{
			get { return isLoggedIn; }
		}

		/// <summary>
		/// onHideUnity is accepted but never called here, where the SDK calls it when it shows its
		/// own content over the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			Console.WriteLine("[Facebook] Init");
			if (onInitComplete != null)
				Player.NextFrame(() => onInitComplete());
		}

		public static void Login(string scope = "", FacebookDelegate callback = null)
		{
			Console.WriteLine(("[Facebook] Login " + scope).TrimEnd());
			Player.NextFrame(() => LoggedIn(scope, callback));
		}

		private static void LoggedIn(string scope, FacebookDelegate callback)
		{
			isLoggedIn = true;
			if (scope != null)
			{
				foreach (string part in scope.Split(','))
				{
					string permission = part.Trim();
					if (permission.Length > 0 && !grantedScopes.Contains(permission))
						grantedScopes.Add(permission);
				}
			}
			JsonArray granted = new JsonArray();
			foreach (string permission in grantedScopes)
				granted.Add((JsonNode)permission);
			JsonObject answer = new JsonObject();
			answer["is_logged_in"] = true;
			answer["granted_scopes"] = granted;
			if (callback != null)
				callback(new FBResult(answer.ToJsonString()));
		}

		public static void Logout()
		{
			Console.WriteLine("[Facebook] Logout");
			isLoggedIn = false;
			grantedScopes.Clear();
		}

		/// <summary>
		/// No request leaves the program: formData is ignored, a GET for any other path answers {}
		/// where the Graph API would return that data, and a POST only gets the next counter id.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate callback = null, WWWForm formData = null)
		{
			Console.WriteLine("[Facebook] API " + query + " " + method);
			string path = (query ?? string.Empty).TrimStart('/');
			JsonObject answer = new JsonObject();
			if (method == HttpMethod.GET && path == "me/permissions")
			{
				JsonArray data = new JsonArray();
				foreach (string permission in grantedScopes)
				{
					JsonObject item = new JsonObject();
					item["permission"] = permission;
					item["status"] = "granted";
					data.Add((JsonNode)item);
				}
				answer["data"] = data;
			}
			else if (method == HttpMethod.POST)
			{
				lastId++;
				answer["id"] = lastId.ToString();
			}
			Answer(callback, new FBResult(answer.ToJsonString()));
		}

		/// <summary>
		/// Every argument except callback is ignored and no share dialog opens, unlike the SDK's
		/// Feed.
		/// </summary>
		public static void Feed(
			string toId = "",
			string link = "",
			string linkName = "",
			string linkCaption = "",
			string linkDescription = "",
			string picture = "",
			string mediaSource = "",
			string actionName = "",
			string actionLink = "",
			string reference = "",
			Dictionary<string, string[]> properties = null,
			FacebookDelegate callback = null)
		{
			Console.WriteLine("[Facebook] Feed");
			lastId++;
			JsonObject answer = new JsonObject();
			answer["post_id"] = lastId.ToString();
			Answer(callback, new FBResult(answer.ToJsonString()));
		}

		private static void Answer(FacebookDelegate callback, FBResult result)
		{
			if (callback != null)
				Player.NextFrame(() => callback(result));
		}

		public static class Canvas
		{
			// Billing: there is none here, so a payment is never made.
			public static void Pay(
				string product,
				string action = "purchaseitem",
				int quantity = 1,
				int? quantityMin = null,
				int? quantityMax = null,
				string requestId = null,
				FacebookDelegate callback = null)
			{
				Console.WriteLine("[Facebook] Pay " + product + " " + action + " " + quantity);
				Answer(callback, new FBResult(string.Empty, "Payment not completed: billing is not available"));
			}
		}
	}
}
