/*
 * Holds an id and a name for a UI model. Each setter raises a change notification on every
 * assignment, even when the new value equals the old one.
 */
using OBLAVIK.GUS.Support;

namespace OBLAVIK.GUS.Model
{
    public class BaseUIModel : NotifyPropertyChanged
    {
        public virtual string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        internal string _id;
        internal string _name;
    }

}
