/*
 * Polls one device's status through an IGus driver component and publishes status changes.
 * FetchStatus creates the component on demand, using a factory chosen by the device's driver name.
 * It then opens the application, then the device, and reads the status. Each open step is retried
 * on later polls until the component answers with text starting "ACK". CurrentStatus logs a change
 * and raises an asynchronous StatusChangedData only when the value actually changes. GUS
 * method-call events from the component are forwarded to GusMethodCalled subscribers on a
 * thread-pool task. CloseApp resets the open flags, detaches the handler and drops the component,
 * so the next fetch creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using log4net;
using log4net.Core;
using log4net.Extension;
using log4net.Extension.TraceLog;
using OBLAVIK.GUS.Support;
using OBLAVIK.GUS.Support.Ioc;

namespace OBLAVIK.GUS.Polling
{
    public class DeviceStatusFetcher : PropertyDataProvider
    {
        public event EventHandler<Gus.GusMethodData> GusMethodCalled;
        internal IGus _gusComponent;
        internal string _currentStatus;
        /// <summary>
        /// Builds a fresh list on each read, holding a single Status entry with an empty old value
        /// and the current status as the new value.
        /// </summary>
        public override List<PropertyDataChanged> PropertyValues
        {
            get
            {
                var retVal = new List<PropertyDataChanged>();
                var property = new PropertyDataChanged("Status", DeviceModel.Id, "", CurrentStatus);
                retVal.Add(property);
                return retVal;
            }
        }

        public string CurrentStatus
        {
            get
            {
                return _currentStatus;
            }
            set
            {
                // An unchanged value produces no log and no event. The log shows readable forms,
                // for example "3" becomes "Running".
                if (_currentStatus != value)
                {
                    var oldVerbose = GusStatusTranslator.GetVerbose(_currentStatus);
                    var newVerbose = GusStatusTranslator.GetVerbose(value);
                    Logger.Info($"Status changed from {oldVerbose} to {newVerbose}");

                    // Built before the field is assigned, so the event carries the previous status
                    // as its old value.
                    var data = new StatusChangedData(DeviceModel.Id, _currentStatus, value);

                    _currentStatus = value;

                    OnPropertyChanged(DeviceModel, data);
                }
            }
        }

        public IGus GusComponent
        {
            get
            {
                return _gusComponent;
            }
            internal set
            {
                // Assigning null first sets the status to "Unknown", which raises a change event;
                // GetVerbose passes "Unknown" through unchanged.
                if (value == null)
                {
                    CurrentStatus = "Unknown";
                }
                _gusComponent = value;
            }
        }

        internal bool OpenAppSucceeded { get; set; }
        internal bool OpenDeviceSucceeded { get; set; }
        public string PollerNotRunningStatus { get; set; }
        public Model.IDevice DeviceModel { get; internal set; }

        /// <summary>
        /// deviceModel must not be null, because its Name is read to name the logger.
        /// PollerNotRunningStatus is only stored here.
        /// </summary>
        public DeviceStatusFetcher(Model.IDevice deviceModel, string pollerNotRunningStatus = "")
        {
            Logger = LogManager.GetLogger("StatusFetcher." + deviceModel.Name);
            DeviceModel = deviceModel;
            PollerNotRunningStatus = pollerNotRunningStatus;
        }

        public void FetchStatus()
        {
            using (Logger.LogBlock())
            {
                CreateGusComponentIfNull();

                // If creation failed, the component is still null and the fetch is skipped. The
                // next call tries to create it again.
                if (GusComponent != null)
                {
                    DoFetchStatus();
                }
            }
        }

        public void CreateGusComponentIfNull()
        {
            if (GusComponent == null)
            {
                GusComponent = CreateGusComponent();
                var gusImplementation = GusComponent as Gus.GusAbstractImplementation;
                if (gusImplementation != null)
                {
                    gusImplementation.Id = DeviceModel.Id;
                    gusImplementation.GusMethodCalled += OnGusMethodCalled;
                }
            }
        }

        internal string DoFetchStatus()
        {
            var outputs = new string[1];
            using (Logger.LogBlock(Level.Debug, new object[0], outputs))
            {
                var gusStatus = "";
                try
                {
                    OpenAppIfNotOpen();
                    OpenDeviceIfNotOpen();
                    // The status is read once the application is open, even if opening the device
                    // failed.
                    if (OpenAppSucceeded)
                    {
                        gusStatus = GusComponent.GUS_GetStatus();
                        CurrentStatus = gusStatus;
                    }
                }
                catch (Exception exception)
                {
                    Logger.Error("DoFetchStatus error", exception);
                    CurrentStatus = "-1";
                }
                // Stays empty when the application is not open, while the returned CurrentStatus
                // may still hold a value from an earlier read.
                outputs[0] = gusStatus;
                return CurrentStatus;
            }
        }

        public void OpenAppIfNotOpen()
        {
            if (!OpenAppSucceeded)
            {
                using (Logger.LogBlock())
                {
                    var openResult = GusComponent.GUS_Open_App(DeviceModel.Application);
                    // A null answer neither marks success nor logs anything. The status is read
                    // afterwards whatever the result, so a failed open still updates
                    // CurrentStatus.
                    if (openResult != null && (openResult.StartsWith("ACK")))
                    {
                        OpenAppSucceeded = true;
                    }
                    else if (!String.IsNullOrEmpty(openResult))
                    {
                        Logger.Info(openResult);
                    }
                    CurrentStatus = GusComponent.GUS_GetStatus();
                }
            }
        }

        public void CloseDevice()
        {
            using (Logger.LogBlock())
            {
                // GusComponent is used without a null check, so call this only while a component
                // exists. The device is closed only when the status is "0" (Open); otherwise
                // nothing changes, including OpenDeviceSucceeded.
                if (GusComponent.GUS_GetStatus() == "0")
                {
                    var deviceName = DeviceModel.Device ?? "";
                    OpenDeviceSucceeded = false;
                    GusComponent.GUS_CloseDevice(deviceName);
                }
            }
        }

        public void CloseApp()
        {
            using (Logger.LogBlock())
            {
                if (GusComponent != null)
                {
                    OpenAppSucceeded = false;
                    OpenDeviceSucceeded = false;
                    GusComponent.GUS_CloseApp();
                    var gusImplementation = GusComponent as Gus.GusAbstractImplementation;
                    if (gusImplementation != null)
                    {
                        gusImplementation.GusMethodCalled -= OnGusMethodCalled;
                    }
                    // Goes through the setter, which sets the status to "Unknown" and raises a
                    // change event.
                    GusComponent = null;
                }
            }
        }
        internal void OpenDeviceIfNotOpen()
        {
            // Does nothing until the application has been opened.
            if (OpenAppSucceeded && !OpenDeviceSucceeded)
            {
                using (Logger.LogBlock())
                {
                    var deviceName = DeviceModel.Device ?? "";
                    var openResult = GusComponent.GUS_OpenDevice(deviceName);
                    if (openResult != null && (openResult.StartsWith("ACK")))
                    {
                        OpenDeviceSucceeded = true;
                        CurrentStatus = GusComponent.GUS_GetStatus();
                    }
                    else if (!String.IsNullOrEmpty(openResult))
                    {
                        Logger.Info(openResult);
                    }
                }
            }
        }

        /// <summary>
        /// A two-level lookup: the factory factory chosen by driver name returns a factory, which
        /// creates the component from the driver name and device id. Any failure is logged at Info
        /// level and yields null. Virtual so it can be overridden.
        /// </summary>
        public virtual IGus CreateGusComponent()
        {
            using (Logger.LogBlock())
            {
                try
                {
                    OpenAppSucceeded = false;
                    var container = ContainerProvider.ContainerProviderFunc();
                    var gusComponentFactoryFactory = container.GetInstance<Support.IGusComponentFactoryFactory>();
                    var gusComponentFactory = gusComponentFactoryFactory.Create(DeviceModel.Driver);

                    return gusComponentFactory.Create(DeviceModel.Driver, DeviceModel.Id);
                }
                catch (Exception exception)
                {
                    Logger.Info("Create of " + DeviceModel.Driver + " failed", exception);
                    return null;
                }
            }
        }

        public void OnGusMethodCalled(object sender, Gus.GusMethodData data)
        {
            // The delegate is copied so that an unsubscribe between the null check and the call
            // cannot make it null. Handlers run on the thread pool, so they must marshal to a UI
            // thread themselves, and the order of calls is not guaranteed.
            var copy = GusMethodCalled;
            if (copy != null)
            {
                Task.Run(() =>
                {
                    copy(this, data);
                });
            }
        }
    }
}
