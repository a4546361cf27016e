/*
 * Lets a bound UI edit a device's status and info polling intervals as text, and reports range
 * errors through IDataErrorInfo. The text setters parse input into nullable second values. They
 * reject non-numbers, negatives and text longer than three characters, but still raise a
 * notification so the view re-reads the stored value. The indexer sends validation of the two text
 * properties to IntegerValidator with the 1 to 120 range and translated labels. The translator is
 * resolved from the shared container at construction, so the container must be ready before an
 * instance is created.
 */
using System.ComponentModel;
using OBLAVIK.GUS.Support;
using OBLAVIK.GUS.Support.Ioc;
using OBLAVIK.Support.Interfaces;
using OBLAVIK.Support.Interfaces.Ioc;

namespace OBLAVIK.GUS.Model
{
    public class ConfiguredDeviceRuntimeUIModel : NotifyPropertyChanged, IDeviceRuntimeConfig, IDataErrorInfo
        {
            /// <summary>
            /// Both validators use the inclusive range 1 to 120. The text setters only reject
            /// values of more than three characters, so 0 and 121 to 999 are stored and then
            /// flagged by validation.
            /// </summary>
            public const int PollingIntervalMinInclusiveValue = 1;
            public const int PollingIntervalMaxInclusiveValue = 120;

            public ConfiguredDeviceRuntimeUIModel()
            {
                var container = ContainerProvider.Container;
                Translator = container.GetInstance<ITranslator>();
            }

            /// <summary>
            /// Label getters translate on every read. The setter ignores its value and only raises
            /// a notification, so assigning anything makes bindings fetch the translation again.
            /// </summary>
            public string SecondsText
            {
                get { return Translate("s"); }
                set { OnPropertyChanged("SecondsText"); }
            }

            public string StatusPollingIntervalTxt
            {
                get { return Translate("StatusPolling Interval"); }
                set { OnPropertyChanged("StatusPollingIntervalTxt"); }
            }
            public virtual string DeviceInfoPollingIntervalTxt
            {
                get { return Translate("InfoPolling Interval"); }
                set { OnPropertyChanged("DeviceInfoPollingIntervalTxt"); }
            }

            /// <summary>
            /// Example: "45" stores 45. "-3" parses but is negative, so it is rejected. "1000"
            /// parses but has four characters, so it is rejected. "abc" fails to parse. A rejected
            /// entry leaves the seconds unchanged, and the notification makes a binding read the
            /// previous value back.
            /// </summary>
            public virtual string StatusPollingIntervalStr
            {
                get
                {
                    if (StatusPollingIntervalSec == null)
                    {
                        return "";
                    }
                    return StatusPollingIntervalSec.ToString();
                }
                set
                {
                    // The comparison is against the formatted current value, so entering the same
                    // text again returns early with no notification.
                    if (StatusPollingIntervalStr == value)
                    {
                        return;
                    }

                    // Null or empty text clears the interval to null, which IntegerValidator then
                    // reports as an error.
                    if (string.IsNullOrEmpty(value))
                    {
                        StatusPollingIntervalSec = null;
                        OnPropertyChanged("StatusPollingIntervalStr");
                        return;
                    }

                    var intValue = ConvertToInt(value);
                    if (intValue == null)
                    {
                        OnPropertyChanged("StatusPollingIntervalStr");
                        return;
                    }

                    if ((intValue < 0) || (value.Length > 3))
                    {
                        OnPropertyChanged("StatusPollingIntervalStr");
                        return;
                    }

                    StatusPollingIntervalSec = intValue;
                    OnPropertyChanged("StatusPollingIntervalStr");
                }
            }

            /// <summary>
            /// Applies the same parsing and rejection rules as StatusPollingIntervalStr, but to the
            /// device info interval.
            /// </summary>
            public virtual string DeviceInfoPollingIntervalStr
            {
                get
                {
                    if (DeviceInfoPollingIntervalSec == null)
                    {
                        return "";
                    }
                    return DeviceInfoPollingIntervalSec.ToString();
                }
                set
                {
                    if (DeviceInfoPollingIntervalStr == value)
                    {
                        return;
                    }

                    if (string.IsNullOrEmpty(value))
                    {
                        DeviceInfoPollingIntervalSec = null;
                        OnPropertyChanged("DeviceInfoPollingIntervalStr");
                        return;
                    }

                    var intValue = ConvertToInt(value);
                    if (intValue == null)
                    {
                        OnPropertyChanged("DeviceInfoPollingIntervalStr");
                        return;
                    }

                    if ((intValue < 0) || (value.Length > 3))
                    {
                        OnPropertyChanged("DeviceInfoPollingIntervalStr");
                        return;
                    }

                    DeviceInfoPollingIntervalSec = intValue;
                    OnPropertyChanged("DeviceInfoPollingIntervalStr");
                }
            }

            public string GusCallTimeOutStr { get; set; }

            /// <summary>
            /// Returns null for any text int.TryParse rejects, including numbers too large for an
            /// Int32 such as "99999999999".
            /// </summary>
            internal int? ConvertToInt(string value)
            {
                int newValue;
                int? retVal = null;

                if (int.TryParse(value, out newValue))
                {
                    retVal = newValue;
                }
                return retVal;
            }

            /// <summary>
            /// Only the two interval text properties have checks. Any other name, or null, returns
            /// an empty string, which IDataErrorInfo treats as no error.
            /// </summary>
            public string this[string columnName]
            {
                get
                {
                    if (columnName != null)
                    {
                        switch (columnName)
                        {
                            case nameof(StatusPollingIntervalStr):
                                return ValidateStatusPollingInterval();
                            case nameof(DeviceInfoPollingIntervalStr):
                                return ValidateDeviceInfoPollingInterval();
                        }
                    }

                    return string.Empty;
                }
            }

            /// <summary>
            /// Validates the stored seconds, not the text on screen, so after a rejected entry the
            /// message describes the previous value.
            /// </summary>
            public string ValidateStatusPollingInterval()
            {
                var validator = new IntegerValidator()
                {
                    MinInclusive = PollingIntervalMinInclusiveValue,
                    MaxInclusive = PollingIntervalMaxInclusiveValue,
                    PropertyName = StatusPollingIntervalTxt
                };
                return validator.Validate(StatusPollingIntervalSec);
            }

            public string ValidateDeviceInfoPollingInterval()
            {
                var validator = new IntegerValidator()
                {
                    MinInclusive = PollingIntervalMinInclusiveValue,
                    MaxInclusive = PollingIntervalMaxInclusiveValue,
                    PropertyName = DeviceInfoPollingIntervalTxt
                };
                return validator.Validate(DeviceInfoPollingIntervalSec);
            }

            /// <summary>
            /// Always empty, so no object-level error is reported; errors appear only per property
            /// through the indexer.
            /// </summary>
            public string Error
            {
                get { return ""; }
            }

            internal string Translate(string toTranslate)
            {
                return Translator.Translate(toTranslate);
            }

            /// <summary>
            /// ConfiguredDeviceUIModel sets these directly, which bypasses the text setters' checks
            /// and raises no notification.
            /// </summary>
            public int? StatusPollingIntervalSec { get; set; }
            public int? DeviceInfoPollingIntervalSec { get; set; }
            public int? GusCallTimeOutMs { get; set; }

            internal ITranslator Translator { get; set; }
        }
}
