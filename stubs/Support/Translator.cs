// Stand-in for the OBLAVIK translator, which is not to be had: reads a texts file whose first row
// is "Key;<language>;<language>..." and each further row a key and its text in each language.
using System;
using System.Collections.Generic;
using System.IO;

namespace OBLAVIK.Support.Interfaces
{
    public class Translator : ITranslator
    {
        private readonly Dictionary<string, Dictionary<string, string>> _texts =
            new Dictionary<string, Dictionary<string, string>>();

        public Translator(string path)
        {
            var rows = File.ReadAllLines(path);
            var languages = rows[0].Split(';');
            CurrentLanguage = languages[1];
            for (var column = 1; column < languages.Length; column++)
            {
                _texts[languages[column]] = new Dictionary<string, string>();
            }
            for (var row = 1; row < rows.Length; row++)
            {
                var cells = rows[row].Split(';');
                for (var column = 1; column < Math.Min(cells.Length, languages.Length); column++)
                {
                    _texts[languages[column]][cells[0]] = cells[column];
                }
            }
        }

        public string CurrentLanguage { get; set; }

        public string Translate(string text)
        {
            return Translate(text, CurrentLanguage);
        }

        public string Translate(string text, string language)
        {
            if (text != null && language != null && _texts.TryGetValue(language, out var texts) &&
                texts.TryGetValue(text, out var translated))
            {
                return translated;
            }
            return text;
        }
    }
}
