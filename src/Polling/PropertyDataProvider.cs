/*
 * Base class for sources that publish PropertyDataChanged events. OnPropertyChanged logs the
 * change's LogEntry and raises PropertyChanged on a thread-pool task, so handlers run off the
 * caller's thread and may run out of order. Logger defaults to one named after the concrete type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using log4net;

namespace OBLAVIK.GUS.Polling
{
    public abstract class PropertyDataProvider
    {
        public event EventHandler<PropertyDataChanged> PropertyChanged;
        protected ILog Logger { get; set; }

        protected PropertyDataProvider()
        {
            Logger = LogManager.GetLogger(GetType());
        }

        public virtual void OnPropertyChanged(object sender, PropertyDataChanged data)
        {
            OnPropertyChangedAsych(sender, data);
        }

        public virtual void OnPropertyChangedAsych(object sender, PropertyDataChanged data)
        {
            // Nothing is logged when no handler is attached.
            var copy = PropertyChanged;
            if (copy != null)
            {
                Logger.Info(data.LogEntry);
                Task.Run(() =>
                {
                    copy(sender, data);
                });
            }
        }

        public virtual List<PropertyDataChanged> PropertyValues => new List<PropertyDataChanged>();
    }
}
