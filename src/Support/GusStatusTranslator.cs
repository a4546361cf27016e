/*
 * Maps GUS status codes, given as strings, to readable words for logging. Any other value,
 * including null and "Unknown", is returned unchanged.
 */
namespace OBLAVIK.GUS.Support
{
    public static class GusStatusTranslator
    {
        public static string GetVerbose(string value)
        {
            string retVal;

            // Matches are exact string comparisons, so " 3" or "03" fall through unchanged.
            if (value == "6")
            {
                retVal = "Busy";
            }
            else if (value == "0")
            {
                retVal = "Open";
            }
            else if (value == "9")
            {
                retVal = "Closed";
            }
            else if (value == "-1")
            {
                retVal = "Error";
            }
            else if (value == "4")
            {
                retVal = "Finished";
            }
            else if (value == "5")
            {
                retVal = "Paused";
            }
            else if (value == "2")
            {
                retVal = "PreTest Running";
            }
            else if (value == "1")
            {
                retVal = "Ready";
            }
            else if (value == "3")
            {
                retVal = "Running";
            }
            else
            {
                // Example: "7" has no match and is returned as "7".
                retVal = value;
            }
            return retVal;
        }
    }

}
