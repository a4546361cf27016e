/*
 * Tests DeviceStatusFetcher with the simulated component that Caller registers under "Sim",
 * recording its property changes and device calls in queues. Events are awaited with SpinWait for
 * up to ten seconds instead of read at once, because the tests allow them to arrive after the call
 * returns. xUnit builds a new instance per test, so each test gets a fresh fetcher for device "7",
 * while the container and translator stay shared.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using OBLAVIK.GUS.Gus;
using OBLAVIK.GUS.Model;
using OBLAVIK.GUS.Polling;
using OBLAVIK.GUS.Simulation;
using Xunit;

namespace OBLAVIK.GUS.Tests
{
    public class DeviceStatusFetcherTests : Caller
    {
        private static readonly TimeSpan TimeOut = TimeSpan.FromSeconds(10);

        private readonly ConfiguredDeviceUIModel _device;
        /// <summary>
        /// Concurrent queues are used because the handlers may run on threads other than the
        /// test's.
        /// </summary>
        private readonly ConcurrentQueue<PropertyDataChanged> _changes = new ConcurrentQueue<PropertyDataChanged>();
        private readonly ConcurrentQueue<GusMethodData> _calls = new ConcurrentQueue<GusMethodData>();
        private readonly DeviceStatusFetcher _fetcher;

        public DeviceStatusFetcherTests()
        {
            _device = new ConfiguredDeviceUIModel
            {
                Id = "7", Name = "Rig", Driver = "Sim", Application = "App", Device = "Dev"
            };
            _fetcher = new DeviceStatusFetcher(_device);
            _fetcher.PropertyChanged += (sender, data) => _changes.Enqueue(data);
            _fetcher.GusMethodCalled += (sender, data) => _calls.Enqueue(data);
        }

        private static void WaitFor(Func<bool> condition)
        {
            // SpinUntil returns false on timeout, so a condition that never holds fails the test
            // instead of hanging it.
            Assert.True(SpinWait.SpinUntil(condition, TimeOut));
        }

        [Fact]
        public void FetchStatusOpensTheDeviceAndReportsChanges()
        {
            _fetcher.FetchStatus();
            Assert.Equal("0", _fetcher.CurrentStatus);
            // The first fetch is expected to raise two changes. One of them is the status moving
            // from the simulated start value "9" to "0", which OpenDevice sets.
            WaitFor(() => _changes.Count == 2);
            Assert.Contains(_changes, data => data is StatusChangedData && data.ObjectId == "7" &&
                (string) data.OldValue == "9" && (string) data.NewValue == "0");
            Assert.Equal("0", Assert.Single(_fetcher.PropertyValues).NewValue);

            ((SimulatedGus) _fetcher.GusComponent).Status = "3";
            // Setting the simulated Status stands in for the device moving on. The next fetch is
            // expected to read back "3".
            _fetcher.FetchStatus();
            Assert.Equal("3", _fetcher.CurrentStatus);
        }

        [Fact]
        public void FailedOpenOfTheApplicationIsTriedAgain()
        {
            // An empty application makes OpenApp answer NAK, so the status stays "9". The next
            // fetch, with a name, must try the application again and reach "0".
            _device.Application = "";
            _fetcher.FetchStatus();
            Assert.Equal("9", _fetcher.CurrentStatus);
            _device.Application = "App";
            _fetcher.FetchStatus();
            Assert.Equal("0", _fetcher.CurrentStatus);
        }

        /// <summary>
        /// Two failure paths are checked. A driver with no factory leaves no component and reports
        /// "Unknown". The Failing component, whose GetStatus throws, is kept and reports "-1".
        /// </summary>
        [Theory]
        [InlineData("Unknown driver", "Unknown", false)]
        [InlineData("Failing", "-1", true)]
        public void FailuresGiveTheirStatus(string driver, string status, bool hasComponent)
        {
            _device.Driver = driver;
            _fetcher.FetchStatus();
            Assert.Equal(status, _fetcher.CurrentStatus);
            Assert.Equal(hasComponent, _fetcher.GusComponent != null);
        }

        [Fact]
        public void CloseDeviceOnlyWhenOpenAndCloseAppStartsAnew()
        {
            _fetcher.FetchStatus();
            var component = (SimulatedGus) _fetcher.GusComponent;
            // The first CloseDevice resets the simulated status to "9". After the status is set to
            // "3", a second CloseDevice is expected to leave it untouched, since no device is
            // open.
            _fetcher.CloseDevice();
            Assert.Equal("9", component.Status);
            component.Status = "3";
            _fetcher.CloseDevice();
            Assert.Equal("3", component.Status);

            // CloseApp is expected to drop the component and report "Unknown". The next fetch must
            // build a new component and open it again.
            _fetcher.CloseApp();
            Assert.Null(_fetcher.GusComponent);
            Assert.Equal("Unknown", _fetcher.CurrentStatus);
            Assert.Equal("9", component.Status);
            _fetcher.FetchStatus();
            Assert.NotSame(component, _fetcher.GusComponent);
            Assert.Equal("0", _fetcher.CurrentStatus);
        }

        [Fact]
        public void DeviceCallsReachListenersUntilCloseApp()
        {
            _fetcher.FetchStatus();
            // One first fetch is expected to make five device calls, each carrying the device's Id
            // "7".
            WaitFor(() => _calls.Count == 5);
            Assert.All(_calls, data => Assert.Equal("7", data.Id));
            Assert.Contains(_calls, data => data.MethodName == "GUS_OpenDevice" && data.Result == "ACK");
            Assert.Contains(_calls, data => data.MethodName == "GUS_GetStatus" && data.Result == "0");

            var old = (SimulatedGus) _fetcher.GusComponent;
            _fetcher.CloseApp();
            // The counts are traced as follows: CloseApp adds one call, giving 6, and the new
            // fetch adds five, giving 11. The old component is renamed and called directly, and no
            // "old" entry may appear, so the fetcher must have stopped listening to it.
            WaitFor(() => _calls.Count == 6);
            old.Id = "old";
            old.GUS_GetStatus();
            _fetcher.FetchStatus();
            WaitFor(() => _calls.Count == 11);
            Assert.DoesNotContain(_calls, data => data.Id == "old");
        }
    }
}
