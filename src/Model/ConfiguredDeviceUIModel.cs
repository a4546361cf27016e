/*
 * Represents one configured device for editing. Driver, application, device, project path and
 * availability each raise a change notification on assignment. It also holds a nested
 * runtime-config model and a list of device-info attribute configs. It can be built from any
 * IDevice, copying the fields and wrapping the runtime config in a ConfiguredDeviceRuntimeUIModel.
 * CopyToThis overwrites an existing instance from another one while keeping its own runtime-config
 * object and list instance. The parameterless constructor resolves the translator from the shared
 * container, and the copying constructor chains to it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using OBLAVIK.Support.Interfaces;
using OBLAVIK.Support.Interfaces.Ioc;
using OBLAVIK.GUS.Support.Ioc;

namespace OBLAVIK.GUS.Model
{
    public class ConfiguredDeviceUIModel :
        BaseUIModel, IDeviceWithDeviceInfos, IDevice, ISelectableDevice
    {
        /// <summary>
        /// The backing fields are internal, so code in the same assembly can change them without
        /// raising notifications.
        /// </summary>
        internal string _driver;
        internal string _device;
        internal string _application;
        internal string _projectFilePath;
        internal bool _isAvailable;

        public virtual string Driver
        {
            get
            {
                return _driver;
            }
            set
            {
                _driver = value;
                OnPropertyChanged("Driver");
            }
        }

        public virtual string Application
        {
            get
            {
                return _application;
            }
            set
            {
                _application = value;
                OnPropertyChanged("Application");
            }
        }

        public virtual string Device
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
                OnPropertyChanged("Device");
            }
        }

        public virtual string ProjectFilePath
        {
            get
            {
                return _projectFilePath;
            }
            set
            {
                _projectFilePath = value;
                OnPropertyChanged("ProjectFilePath");
            }
        }

        /// <summary>
        /// A plain auto-property that raises no notification. The constructor sets it to true.
        /// </summary>
        public virtual bool CanSelectProject { get; set; }

        public ConfiguredDeviceUIModel()
        {
            var container = ContainerProvider.Container;
            TranslatedStringsCollection = container.GetInstance<ITranslator>();
            CanSelectProject = true;
        }

        /// <summary>
        /// A null device leaves every field at its default. A runtime model is created only when
        /// the source has a runtime config. IDeviceInfoConfig is not copied here, so it stays null.
        /// </summary>
        public ConfiguredDeviceUIModel(IDevice device) : this()
        {
            if (device != null)
            {
                Id = device.Id;
                Driver = device.Driver;
                Name = device.Name;
                Application = device.Application;
                Device = device.Device;
                ProjectFilePath = device.ProjectFilePath;
                IsAvailable = device.IsAvailable;
                var iconfig = device.IRuntimeConfig;
                if (iconfig != null)
                {
                    // Seconds are assigned directly, not through the text setters, so a source
                    // value such as 500 is kept as is and only flagged by validation.
                    RuntimeConfig = new ConfiguredDeviceRuntimeUIModel
                    {
                        DeviceInfoPollingIntervalSec = iconfig.DeviceInfoPollingIntervalSec,
                        StatusPollingIntervalSec = iconfig.StatusPollingIntervalSec,
                        GusCallTimeOutMs = iconfig.GusCallTimeOutMs
                    };
                }
            }
        }

        public virtual bool IsAvailable
        {
            get
            {
                return _isAvailable;
            }
            set
            {
                _isAvailable = value;
                OnPropertyChanged("IsAvailable");
            }
        }


        // Part of IDevice
        public IDeviceRuntimeConfig IRuntimeConfig
        {
            get
            {
                return RuntimeConfig;
            }
            set
            {
                // The cast uses as, so assigning any IDeviceRuntimeConfig that is not a
                // ConfiguredDeviceRuntimeUIModel sets RuntimeConfig to null.
                RuntimeConfig = value as ConfiguredDeviceRuntimeUIModel;
            }
        }

        public ConfiguredDeviceRuntimeUIModel RuntimeConfig { get; set; }
        /// <summary>
        /// Always reports true. The setter only raises a notification.
        /// </summary>
        public virtual bool IsAvailableEnabled { get { return true; } set { OnPropertyChanged("IsAvailableEnabled"); } }

        public ITranslator TranslatedStringsCollection { get; internal set; }

        public string Translate(string msg) { return TranslatedStringsCollection.Translate(msg); }

        /// <summary>
        /// Does nothing when the source is null. Otherwise the existing RuntimeConfig object is
        /// updated in place rather than replaced, so anything bound to it sees the copied values.
        /// </summary>
        public virtual void CopyToThis(ConfiguredDeviceUIModel fromDeviceObj)
        {
            if (fromDeviceObj != null)
            {
                Id = fromDeviceObj.Id;
                Name = fromDeviceObj.Name;
                Driver = fromDeviceObj.Driver;
                Application = fromDeviceObj.Application;
                ProjectFilePath = fromDeviceObj.ProjectFilePath;
                IsAvailable = fromDeviceObj.IsAvailable;
                Device = fromDeviceObj.Device;

                if (RuntimeConfig == null)
                {
                    // The overridable factory lets a subclass supply a derived runtime model.
                    RuntimeConfig = MakeConfiguredDeviceRuntimeUiModel();
                }

                if (fromDeviceObj.RuntimeConfig != null)
                {
                    // Values pass through the text setters. A null source interval formats as ""
                    // and clears the target. A source value of 1000 becomes "1000", which has four
                    // characters, so the target keeps its old value.
                    RuntimeConfig.StatusPollingIntervalStr = fromDeviceObj.IRuntimeConfig.StatusPollingIntervalSec.ToString();
                    RuntimeConfig.DeviceInfoPollingIntervalStr = fromDeviceObj.IRuntimeConfig.DeviceInfoPollingIntervalSec.ToString();
                    // The timeout has no text setter, so it is copied directly.
                    RuntimeConfig.GusCallTimeOutMs = fromDeviceObj.IRuntimeConfig.GusCallTimeOutMs;
                }
                else
                {
                    // Null takes the empty-input branch of each text setter, which clears both
                    // intervals.
                    RuntimeConfig.StatusPollingIntervalStr = null;
                    RuntimeConfig.DeviceInfoPollingIntervalStr = null;
                    RuntimeConfig.GusCallTimeOutMs = null;
                }

                // The list is cleared in place instead of being replaced, so existing references
                // to it see the new contents.
                if (IDeviceInfoConfig != null)
                {
                    IDeviceInfoConfig.Clear();
                }
                else
                {
                    IDeviceInfoConfig = new List<IDeviceInfoAttributeConfig>();
                }

                if (fromDeviceObj.IDeviceInfoConfig != null)
                {
                    foreach (var attr in fromDeviceObj.IDeviceInfoConfig)
                    {
                        // Attribute configs are added by reference, so source and target share the
                        // same item objects.
                        IDeviceInfoConfig.Add(attr);
                    }
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can return a derived runtime model for CopyToThis to fill.
        /// </summary>
        protected virtual ConfiguredDeviceRuntimeUIModel MakeConfiguredDeviceRuntimeUiModel()
        {
            return new ConfiguredDeviceRuntimeUIModel();
        }

        public List<IDeviceInfoAttributeConfig> IDeviceInfoConfig { get; set; }
        public string GetDeviceInfoStr { get; set; }
    }

}
