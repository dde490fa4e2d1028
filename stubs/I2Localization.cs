// Small working replacement of I2 Localization: Get returns a term's English text from Terms.txt,
// which ships with the main code (src/) beside the program, one "term=text" line a term.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        private static Dictionary<string, string> terms;

        public static string Get(string term) => (terms ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Terms.txt"))
            .Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]))[term];
    }
}
