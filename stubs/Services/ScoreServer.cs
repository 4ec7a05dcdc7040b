// Stand-in for the phone's online score server (the ScoreLoop plugin behind ImportCs):
// it keeps the scores submitted on this machine, per zone (mode), in PlayerPrefs so they
// survive a restart, and answers the records screen the way the plugin does: later (on
// deliver(), called every frame by ImportCs), through the screen's own callbacks sent with
// SendMessage: resetScore(""), resetScoreRank("<row 0..7>") and, per row, three
// setScore calls: the rank ("1", "2", ...), the name ("player": this machine's), the score in plain digits.
// A request made before initScoreLoopCore gets exitScene("") back: there is no server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace PhoneServices
{
	public static class ScoreServer
	{
		// Rows on the records screen.
		const int PAGE = 8;

		static bool started;
		static int mode;
		static int first; // index in the ranking of the first row shown
		static readonly Queue<KeyValuePair<GameObject, KeyValuePair<string, string>>> answers =
			new Queue<KeyValuePair<GameObject, KeyValuePair<string, string>>>();

		public static void initScoreLoopCore()
		{
			started = true;
		}

		// The player is cleared to use the server once it runs; the local keeper has
		// no terms of its own to accept.
		public static bool checkTOSStatus()
		{
			return started;
		}

		public static void submitScore(int score, int zone)
		{
			if (!started)
			{
				Debug.Log("ScoreServer: not started, score " + score + " not kept");
				return;
			}
			int n = PlayerPrefs.GetInt(key(zone, "count"));
			PlayerPrefs.SetInt(key(zone, n.ToString(CultureInfo.InvariantCulture)), score);
			PlayerPrefs.SetInt(key(zone, "count"), n + 1);
			PlayerPrefs.Save();
		}

		// The records screen opens: it shows zone 0 from the top.
		public static void getScore(GameObject screen)
		{
			if (refuse(screen)) return;
			mode = 0;
			first = 0;
			answerPage(screen, -1);
		}

		// Reached only while checkTOSStatus() is false, that is before the server runs.
		public static void showTOS(GameObject screen)
		{
			getScore(screen);
		}

		public static void setMode(int zone, GameObject screen)
		{
			if (refuse(screen)) return;
			mode = zone;
			first = 0;
			answerPage(screen, -1);
		}

		public static void TopRange(GameObject screen)
		{
			if (refuse(screen)) return;
			first = 0;
			answerPage(screen, -1);
		}

		// The page holding the player's latest score of that zone, its row marked.
		public static void getRanking(int zone, GameObject screen)
		{
			if (refuse(screen)) return;
			mode = zone;
			List<int> ranking = rank(zone);
			int me = ranking.IndexOf(ranking.Count - 1); // -1: no score in that zone
			if (me < 0)
			{
				first = 0;
				answerPage(screen, -1);
				return;
			}
			first = me / PAGE * PAGE;
			answerPage(screen, me - first);
		}

		public static void NextRange(GameObject screen)
		{
			if (refuse(screen)) return;
			if (first + PAGE < rank(mode).Count)
				first += PAGE;
			answerPage(screen, -1);
		}

		public static void PrevRange(GameObject screen)
		{
			if (refuse(screen)) return;
			first = Math.Max(0, first - PAGE);
			answerPage(screen, -1);
		}

		// The records screen closes: answers not yet delivered are dropped.
		public static void exitScore()
		{
			answers.Clear();
			mode = 0;
			first = 0;
		}

		// Hands the waiting answers to the screens (the phone's callbacks arrive on a later frame).
		public static void deliver()
		{
			while (answers.Count > 0)
			{
				var a = answers.Dequeue();
				if (a.Key != null)
					a.Key.SendMessage(a.Value.Key, a.Value.Value);
			}
		}

		static bool refuse(GameObject screen)
		{
			if (started)
				return false;
			send(screen, "exitScene", "");
			return true;
		}

		static void answerPage(GameObject screen, int markedRow)
		{
			List<int> ranking = rank(mode);
			if (markedRow >= 0)
				send(screen, "resetScoreRank", markedRow.ToString(CultureInfo.InvariantCulture));
			else
				send(screen, "resetScore", "");
			string name = "player";
			for (int i = first; i < first + PAGE && i < ranking.Count; i++)
			{
				int score = PlayerPrefs.GetInt(key(mode, ranking[i].ToString(CultureInfo.InvariantCulture)));
				send(screen, "setScore", (i + 1).ToString(CultureInfo.InvariantCulture));
				send(screen, "setScore", name);
				send(screen, "setScore", score.ToString(CultureInfo.InvariantCulture));
			}
		}

		// Submission numbers of a zone, best score first (earlier first on equal scores).
		static List<int> rank(int zone)
		{
			int n = PlayerPrefs.GetInt(key(zone, "count"));
			return Enumerable.Range(0, n)
				.OrderByDescending(i => PlayerPrefs.GetInt(key(zone, i.ToString(CultureInfo.InvariantCulture))))
				.ToList();
		}

		static string key(int zone, string item)
		{
			return "ScoreServer_zone" + zone.ToString(CultureInfo.InvariantCulture) + "_" + item;
		}

		static void send(GameObject screen, string method, string arg)
		{
			answers.Enqueue(new KeyValuePair<GameObject, KeyValuePair<string, string>>(
				screen, new KeyValuePair<string, string>(method, arg)));
		}
	}
}
