// Stand-in for the sign-in and leaderboard service, not rebuilt: it signs the player in, keeps each
// board's best score while the program runs, and shows a board by printing it.
using System.Collections.Generic;
using UnityEngine;

namespace PlatformServices
{
    public static class PlayServices
    {
        private static Dictionary<string, long> s_best = new Dictionary<string, long>();
        private static bool s_signedIn;

        public static void Authenticate()
        {
            s_signedIn = true;
            Debug.Log("[sign-in] player signed in");
        }

        public static void ReportScore(long score, string board)
        {
            long best;
            if (!SignedIn())
                return;
            Debug.Log("[leaderboard] " + board + " gets " + score);
            if (!s_best.TryGetValue(board, out best) || score > best)
                s_best[board] = score;
        }

        public static void ShowLeaderboard(string board)
        {
            long best;
            if (SignedIn())
                Debug.Log("[leaderboard] " + board + " shown: " + (s_best.TryGetValue(board, out best) ? "best " + best : "no scores yet"));
        }

        private static bool SignedIn()
        {
            if (!s_signedIn)
                Debug.Log("[leaderboard] not signed in");
            return s_signedIn;
        }
    }
}
