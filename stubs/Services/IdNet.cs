// Stand-in for the id.net leaderboard service, with its own plain API and no network: scores
// go into named tables kept in memory, and a table that is shown is written to the log line by
// line until it is hidden again.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IdNetService
{
    public static class IdNet
    {
        /// <summary>
        /// How many of the best scores a shown table lists.
        /// </summary>
        public static int shownRows = 10;

        /// <summary>
        /// Every score submitted, per table name, in the order it came.
        /// </summary>
        public static readonly Dictionary<string, List<int>> tables = new Dictionary<string, List<int>>();

        /// <summary>
        /// Name of the table on screen, or null when none is shown.
        /// </summary>
        public static string shownTable { get; private set; }

        public static void SubmitScore(string table, int score)
        {
            List<int> scores;
            if (!tables.TryGetValue(table, out scores))
            {
                scores = new List<int>();
                tables[table] = scores;
            }
            scores.Add(score);
            Debug.Log("IdNet: score " + score + " -> " + table);
        }

        static List<int> BestScores(string table)
        {
            List<int> scores;
            if (!tables.TryGetValue(table, out scores))
            {
                return new List<int>();
            }
            return scores.OrderByDescending(s => s).Take(shownRows).ToList();
        }

        public static void ShowLeaderboard(string table)
        {
            shownTable = table;
            Debug.Log("IdNet: leaderboard " + table);
            List<int> best = BestScores(table);
            if (best.Count == 0)
            {
                Debug.Log("IdNet:   (no scores)");
            }
            for (int i = 0; i < best.Count; i++)
            {
                Debug.Log("IdNet:   " + (i + 1) + ". " + best[i]);
            }
        }

        public static void HideLeaderboard()
        {
            if (shownTable != null)
            {
                Debug.Log("IdNet: leaderboard " + shownTable + " hidden");
                shownTable = null;
            }
        }
    }
}
