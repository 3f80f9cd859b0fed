/*
 * Maps a control name and a word code to its text in one language.
 */
namespace FormSystem.Model.XML
{
    public class WordCodeModel
    {
        public string ControlName { get; set; }
        public string Code { get; set; }
        public string LanguageCode { get; set; }
        public string LanguageText { get; set; }
    }
}
