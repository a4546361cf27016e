// Stand-in for the translator interface of the OBLAVIK support library, which is not to be had.
namespace OBLAVIK.Support.Interfaces
{
    public interface ITranslator
    {
        string CurrentLanguage { get; }
        string Translate(string text);
        string Translate(string text, string language);
    }
}
