/*
 * A property change record whose property name is always "Status".
 */
namespace OBLAVIK.GUS.Polling
{
    public class StatusChangedData : PropertyDataChanged
    {
        public StatusChangedData(string objectId, string oldValue, string newValue) :
            base ("Status",objectId, oldValue, newValue)
        {
        }
    }
}
