/*
 * Checks a nullable integer against an inclusive range and returns a translated error message, or
 * an empty string when the value is valid.
 */
using OBLAVIK.Support.Interfaces;
using OBLAVIK.Support.Interfaces.Ioc;
using OBLAVIK.GUS.Support.Ioc;

namespace OBLAVIK.GUS.Support
{
    public class IntegerValidator
    {
        public IntegerValidator()
        {
            var container = ContainerProvider.Container;
            Translator = container.GetInstance<ITranslator>();
        }


        public int MinInclusive { get; set; }
        public int MaxInclusive { get; set; }
        public string PropertyName { get; set; }

        internal ITranslator Translator { get; set; }

        public string Validate(int? valueToValidate)
        {
            string retVal = string.Empty;

            // Null counts as invalid. With the range 1 to 120, 121 fails and 120 passes.
            if (!valueToValidate.HasValue ||
                valueToValidate < MinInclusive ||
                valueToValidate > MaxInclusive)
            {
                var str = Translate("Value Between");
                // The translated template is filled by string.Format with the label, minimum and
                // maximum, and the filled text is then passed through the translator again.
                str = string.Format(str, PropertyName, MinInclusive, MaxInclusive);
                retVal = Translate(str);
            }
            return retVal;
        }

        internal string Translate(string toTranslate)
        {
            return Translator.Translate(toTranslate);
        }

    }

}
