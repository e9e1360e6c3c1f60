using System.Text.RegularExpressions;

namespace WinFormsApp1.notation
{
    /// <summary>
    /// Reads a note cell as the grids hold it: a name and octave ("c5", "Db4", "f#4") or the rest
    /// word "쉼표", then an optional length "xN" (1 when absent). Of a cell with several notes
    /// joined by '&' only the first is read, since chords are not drawn or played yet.
    /// </summary>
    public static class NoteParser
    {
        public sealed class Note
        {
            public string Name;
            public string Letter;
            public string Accidental;
            public int Octave;
            public int Count;
            public bool Rest;
        }

        private const string letters = "cdefgab";
        private static readonly int[] semitones = { 0, 2, 4, 5, 7, 9, 11 };
        private static readonly string[] flatnames = { "c", "db", "d", "eb", "e", "f", "gb", "g", "ab", "a", "bb", "b" };
        private static readonly Regex notepattern = new Regex(@"^(?:(쉼표)|([a-g])([#b]?)(\d))(?:x(\d+))?$");

        /// <summary>
        /// Letter and accidental come back lower-case ("b" is a flat after a letter), the name as
        /// shown under the staff ("Db4", "쉼표"). An empty cell, a slot held by the note above, or
        /// text that is no note gives null.
        /// </summary>
        public static Note ParseNote(string cell)
        {
            if (cell == null) { return null; }
            Match match = notepattern.Match(cell.Split('&')[0].Trim().ToLower());
            if (!match.Success) { return null; }

            int count = match.Groups[5].Success ? int.Parse(match.Groups[5].Value) : 1;
            if (match.Groups[1].Success)
            {
                return new Note { Name = "쉼표", Letter = "", Accidental = "", Count = count, Rest = true };
            }
            string letter = match.Groups[2].Value;
            string accidental = match.Groups[3].Value;
            int octave = int.Parse(match.Groups[4].Value);
            return new Note { Name = letter.ToUpper() + accidental + octave, Letter = letter, Accidental = accidental, Octave = octave, Count = count };
        }

        // Height on the staff in letter steps: c4 is 28, e4 (the bottom line) 30, f5 (the top
        // line) 38. The accidental does not move it.
        public static int StaffStep(Note note)
        {
            return letters.IndexOf(note.Letter) + 7 * note.Octave;
        }

        // Piano keys and samples are named with flats ("pianodb4", "Db4"), so a sharp is played as
        // the flat a semitone above its letter: f#4 as gb4, b#3 as c4.
        public static Note ToFlats(Note note)
        {
            int semitone = 12 * note.Octave + semitones[letters.IndexOf(note.Letter)];
            if (note.Accidental == "#") { semitone++; }
            if (note.Accidental == "b") { semitone--; }
            string name = flatnames[semitone % 12];
            return new Note { Letter = name.Substring(0, 1), Accidental = name.Substring(1), Octave = semitone / 12, Count = note.Count };
        }
    }
}
