// Stand-in for the Farsi text plug-in (System.Collections.Fa), which no package registry serves;
// written from its caller, TestFarsi1. It joins Persian and Arabic letters into their
// presentation forms and reverses each line, so a left-to-right text shows them right to left.
using System.Collections.Generic;
using System.Text;

namespace System.Collections {
    public static class Fa {
        // Letter, its isolated presentation form and its number of forms, which follow the
        // isolated one in the order final, initial, medial. 4: joins on both sides; 2: joins
        // only to the letter before it (alef, dal, reh, waw...); 1: never joins.
        private static readonly int[,] table = {
            {0x0621, 0xFE80, 1}, {0x0622, 0xFE81, 2}, {0x0623, 0xFE83, 2}, {0x0624, 0xFE85, 2},
            {0x0625, 0xFE87, 2}, {0x0626, 0xFE89, 4}, {0x0627, 0xFE8D, 2}, {0x0628, 0xFE8F, 4},
            {0x0629, 0xFE93, 2}, {0x062A, 0xFE95, 4}, {0x062B, 0xFE99, 4}, {0x062C, 0xFE9D, 4},
            {0x062D, 0xFEA1, 4}, {0x062E, 0xFEA5, 4}, {0x062F, 0xFEA9, 2}, {0x0630, 0xFEAB, 2},
            {0x0631, 0xFEAD, 2}, {0x0632, 0xFEAF, 2}, {0x0633, 0xFEB1, 4}, {0x0634, 0xFEB5, 4},
            {0x0635, 0xFEB9, 4}, {0x0636, 0xFEBD, 4}, {0x0637, 0xFEC1, 4}, {0x0638, 0xFEC5, 4},
            {0x0639, 0xFEC9, 4}, {0x063A, 0xFECD, 4}, {0x0641, 0xFED1, 4}, {0x0642, 0xFED5, 4},
            {0x0643, 0xFED9, 4}, {0x0644, 0xFEDD, 4}, {0x0645, 0xFEE1, 4}, {0x0646, 0xFEE5, 4},
            {0x0647, 0xFEE9, 4}, {0x0648, 0xFEED, 2}, {0x0649, 0xFEEF, 2}, {0x064A, 0xFEF1, 4},
            // Persian letters, from Presentation Forms-A
            {0x067E, 0xFB56, 4}, {0x0686, 0xFB7A, 4}, {0x0698, 0xFB8A, 2}, {0x06A9, 0xFB8E, 4},
            {0x06AF, 0xFB92, 4}, {0x06C0, 0xFBA4, 2}, {0x06CC, 0xFBFC, 4},
        };

        private const char tatweel = '\u0640'; // joins on both sides, keeps its shape
        private const char lam = '\u0644';

        private static readonly Dictionary<char, int[]> forms = new Dictionary<char, int[]>();

        // Lam followed by one of these alefs becomes one ligature (isolated form; final is +1).
        private static readonly Dictionary<char, char> lamAlef = new Dictionary<char, char> {
            {'\u0622', '\uFEF5'}, {'\u0623', '\uFEF7'}, {'\u0625', '\uFEF9'}, {'\u0627', '\uFEFB'},
        };

        static Fa() {
            for (int i = 0; i < table.GetLength(0); i++) {
                forms[(char)table[i, 0]] = new int[] { table[i, 1], table[i, 2] };
            }
        }

        public static string faConvert(string s) {
            if (string.IsNullOrEmpty(s)) return s;
            string[] lines = s.Split('\n');
            for (int i = 0; i < lines.Length; i++) {
                char[] line = Shape(lines[i]).ToCharArray();
                Array.Reverse(line);
                lines[i] = new string(line);
            }
            return string.Join("\n", lines);
        }

        private static string Shape(string s) {
            StringBuilder result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++) {
                char c = s[i];
                int[] f;
                if (!forms.TryGetValue(c, out f)) {
                    result.Append(c);
                    continue;
                }
                bool joinsBefore = JoinsToNext(Neighbour(s, i, -1));
                char next = Neighbour(s, i, 1);
                if (c == lam && i + 1 < s.Length && lamAlef.ContainsKey(s[i + 1])) {
                    result.Append((char)(lamAlef[s[i + 1]] + (joinsBefore ? 1 : 0)));
                    i++;
                    continue;
                }
                bool joinsAfter = f[1] == 4 && JoinsToPrevious(next);
                // 0 isolated, 1 final, 2 initial, 3 medial
                int form = (f[1] > 1 && joinsBefore ? 1 : 0) + (joinsAfter ? 2 : 0);
                result.Append((char)(f[0] + form));
            }
            return result.ToString();
        }

        // The nearest character in the direction step, skipping vowel marks; '\0' when none.
        private static char Neighbour(string s, int i, int step) {
            for (int j = i + step; j >= 0 && j < s.Length; j += step) {
                char c = s[j];
                if ((c >= '\u064B' && c <= '\u0652') || c == '\u0670') continue;
                return c;
            }
            return '\0';
        }

        private static bool JoinsToNext(char c) {
            int[] f;
            return c == tatweel || (forms.TryGetValue(c, out f) && f[1] == 4);
        }

        private static bool JoinsToPrevious(char c) {
            int[] f;
            return c == tatweel || (forms.TryGetValue(c, out f) && f[1] >= 2);
        }
    }
}
