/*
 * Tests the device models through Caller's shared container and Texts.csv. The areas covered are
 * the interval text rules, translated error texts, copying devices with their runtime settings,
 * and refreshing labels on a language switch. Caller's constructor resets the translator to "en"
 * before each test, so a test that switches to "de" does not affect the next one.
 */
using System.Collections.Generic;
using System.Linq;
using OBLAVIK.GUS.Model;
using Xunit;

namespace OBLAVIK.GUS.Tests
{
    public class ModelTests : Caller
    {
        /// <summary>
        /// The rows trace the rules. Empty text stores null but is invalid. "abc", "-5" and "0100"
        /// leave the stored 30 untouched and are invalid. "0" and "121" are stored but invalid. "1"
        /// and "120" are the inclusive bounds.
        /// </summary>
        [Theory]
        [InlineData("", null, false)]
        [InlineData("abc", 30, true)]
        [InlineData("-5", 30, true)]
        [InlineData("0100", 30, true)]
        [InlineData("0", 0, false)]
        [InlineData("121", 121, false)]
        [InlineData("1", 1, true)]
        [InlineData("120", 120, true)]
        public void IntervalTextRules(string text, int? stored, bool valid)
        {
            var config = new ConfiguredDeviceRuntimeUIModel
            {
                StatusPollingIntervalSec = 30, DeviceInfoPollingIntervalSec = 30
            };
            config.StatusPollingIntervalStr = text;
            config.DeviceInfoPollingIntervalStr = text;
            Assert.Equal(stored, config.StatusPollingIntervalSec);
            Assert.Equal(stored, config.DeviceInfoPollingIntervalSec);
            // Both interval properties follow the same rules.
            Assert.Equal(valid, config[nameof(config.StatusPollingIntervalStr)] == "");
            Assert.Equal(valid, config[nameof(config.DeviceInfoPollingIntervalStr)] == "");
        }

        [Fact]
        public void IntervalErrorIsTranslatedAndFollowsTheLanguage()
        {
            // A new model has no interval, so an error shows at once.
            var config = new ConfiguredDeviceRuntimeUIModel();
            Assert.Equal("Status polling interval must be between 1 and 120",
                config[nameof(config.StatusPollingIntervalStr)]);
            // The error is expected to be looked up on each indexer read, so switching to "de"
            // changes it without rebuilding the model.
            Translator.CurrentLanguage = "de";
            Assert.Equal("Info-Abfrageintervall muss zwischen 1 und 120 liegen",
                config[nameof(config.DeviceInfoPollingIntervalStr)]);
        }

        [Fact]
        public void CopyFromDeviceCarriesFieldsAndRuntimeSettings()
        {
            var source = NewDevice("7", 5, 60);
            source.RuntimeConfig.GusCallTimeOutMs = 1000;
            // The copy constructor is expected to copy the plain fields and make a new runtime
            // object with the same intervals and time-out, not share the source's object.
            var copy = new ConfiguredDeviceUIModel(source);
            Assert.Equal(new object[] { "7", "Rig 7", "Driver 7", "App 7", "Dev 7", "7.prj", true },
                new object[] { copy.Id, copy.Name, copy.Driver, copy.Application, copy.Device,
                    copy.ProjectFilePath, copy.IsAvailable });
            Assert.NotSame(source.RuntimeConfig, copy.RuntimeConfig);
            Assert.Equal(5, copy.RuntimeConfig.StatusPollingIntervalSec);
            Assert.Equal(60, copy.RuntimeConfig.DeviceInfoPollingIntervalSec);
            Assert.Equal(1000, copy.RuntimeConfig.GusCallTimeOutMs);
        }

        [Fact]
        public void CopyToThisOverwritesAndRefillsTheSameList()
        {
            var target = NewDevice("1", 30, 30);
            // The list is kept to check that CopyToThis refills the target's own list instead of
            // replacing it.
            var list = target.IDeviceInfoConfig;
            var source = NewDevice("2", 10, null);
            source.IsAvailable = false;
            source.RuntimeConfig.GusCallTimeOutMs = 500;
            source.IDeviceInfoConfig.Add(new DeviceInfo());
            target.CopyToThis(source);
            Assert.Equal(new object[] { "2", "Rig 2", "Driver 2", "App 2", "Dev 2", "2.prj", false },
                new object[] { target.Id, target.Name, target.Driver, target.Application, target.Device,
                    target.ProjectFilePath, target.IsAvailable });
            Assert.Equal(10, target.RuntimeConfig.StatusPollingIntervalSec);
            // The source's null interval overwrites the target's 30.
            Assert.Null(target.RuntimeConfig.DeviceInfoPollingIntervalSec);
            Assert.Equal(500, target.RuntimeConfig.GusCallTimeOutMs);
            Assert.Same(list, target.IDeviceInfoConfig);
            Assert.Equal(source.IDeviceInfoConfig, target.IDeviceInfoConfig);

            // CopyToThis(null) is expected to change nothing: Id stays "2" and the list keeps its
            // one entry.
            target.CopyToThis(null);
            Assert.Equal("2", target.Id);
            Assert.Single(target.IDeviceInfoConfig);
        }

        [Fact]
        public void LanguageSwitchRefreshesEveryLabelFirst()
        {
            var texts = new SharedTranslatedTextsModel();
            var changed = new List<string>();
            texts.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // Switching to "de" must raise PropertyChanged for every label, in any order, and for
            // CurrentLanguage last. A listener reacting to the language change therefore reads
            // labels that are already translated.
            texts.CurrentLanguage = "de";
            Assert.Equal(new[] { "Treiber", "Aktives Projekt", "Speichern", "Abbrechen" },
                new[] { texts.DriverText, texts.ActiveProjectText, texts.SaveText, texts.CancelText });
            // The labels are found by reflection, so any new public property ending in "Text" must
            // also be refreshed, or this test fails.
            var labels = typeof(SharedTranslatedTextsModel).GetProperties()
                .Select(property => property.Name).Where(name => name.EndsWith("Text"));
            Assert.Equal(labels.OrderBy(name => name), changed.Take(changed.Count - 1).OrderBy(name => name));
            Assert.Equal("CurrentLanguage", changed.Last());

            changed.Clear();
            // Setting the same language again must raise nothing.
            texts.CurrentLanguage = "de";
            Assert.Empty(changed);
        }

        /// <summary>
        /// Each field is built from the id, so a copied value shows which device it came from.
        /// IDeviceInfoConfig starts as an empty list.
        /// </summary>
        private static ConfiguredDeviceUIModel NewDevice(string id, int? statusSec, int? infoSec)
        {
            return new ConfiguredDeviceUIModel
            {
                Id = id, Name = "Rig " + id, Driver = "Driver " + id, Application = "App " + id,
                Device = "Dev " + id,
                ProjectFilePath = id + ".prj", IsAvailable = true,
                IDeviceInfoConfig = new List<IDeviceInfoAttributeConfig>(),
                RuntimeConfig = new ConfiguredDeviceRuntimeUIModel
                {
                    StatusPollingIntervalSec = statusSec, DeviceInfoPollingIntervalSec = infoSec
                }
            };
        }

        /// <summary>
        /// Only gives the list an entry to copy. Its property values are never set or read.
        /// </summary>
        private class DeviceInfo : IDeviceInfoAttributeConfig
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string DeviceInfoItemToFetch { get; set; }
            public IDeviceInfoAttributeUsage InScriptUsage { get; set; }
            public IDeviceInfoAttributeUsage InReportUsage { get; set; }
            public bool IsUsedInScript { get; set; }
        }
    }
}
