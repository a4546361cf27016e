/*
 * Describes one change of a named property on an object identified by id, with its old and new
 * values, formatted for display and logging.
 */
namespace OBLAVIK.GUS.Polling
{
    public class PropertyDataChanged
    {
        public PropertyDataChanged(string property, string objectId, object oldValue, object newValue)
        {
            ObjectId = objectId;
            OldValue = oldValue;
            NewValue = newValue;
            Property = property;
        }

        public string Property { get; internal set; }
        public string ObjectId { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
       public override string ToString()
        {
            // Example: id "d1", property "Status", "0" to "3" gives "d1.Status 0 new 3".
            return $"{ObjectId}.{Property} {OldValue} new {NewValue}";
        }
        public string LogEntry
        {
            get
            {
                return $"{Property} changed from {OldValue} to {NewValue}";
            }
        }
    }
}
