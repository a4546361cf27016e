// Does the library caller's part: configures log4net's console output, sets up the container with a
// Translator and the simulated device's factory, then uses the models and DeviceStatusFetcher.
using System;
using System.IO;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using OBLAVIK.GUS.Model;
using OBLAVIK.GUS.Polling;
using OBLAVIK.GUS.Simulation;
using OBLAVIK.GUS.Support;
using OBLAVIK.GUS.Support.Ioc;
using OBLAVIK.Support.Interfaces;
using OBLAVIK.Support.Interfaces.Ioc;

// Five arguments are expected in this order: driver, application, device, status polling interval
// text and language. Any other count prints the usage and ends with exit code 1.
if (args.Length != 5)
{
    Console.WriteLine("usage: <driver> <application> <device> <status polling interval> <language>");
    return 1;
}

// Configures the log4net repository of the library's assembly rather than the default one. The
// library's loggers then print Info and above to the console as level, logger name and message.
BasicConfigurator.Configure(LogManager.GetRepository(typeof(DeviceStatusFetcher).Assembly),
    new ConsoleAppender { Layout = new PatternLayout("%level %logger - %message%newline"), Threshold = Level.Info });

// Texts.csv is read from beside the executable. Setting CurrentLanguage replaces the file's first
// language column. A language the file lacks makes Translate return each key unchanged.
var translator = new Translator(Path.Combine(AppContext.BaseDirectory, "Texts.csv")) { CurrentLanguage = args[4] };
var factories = new GusComponentFactoryFactory();
// Only "Simulated" is registered, so any other driver argument names no factory.
factories.Add("Simulated", new SimulatedGusFactory());
var container = new Container();
container.RegisterInstance<ITranslator>(translator);
container.RegisterInstance<IGusComponentFactoryFactory>(factories);
// ContainerProvider.Container calls this function, so it must be set before any code asks for the
// container.
ContainerProvider.ContainerProviderFunc = () => container;

var texts = new SharedTranslatedTextsModel();
Console.WriteLine(string.Join(" | ", texts.DriverText, texts.NameText, texts.ApplicationText, texts.DeviceText,
    texts.TestInterfaceText, texts.IsAvailableText, texts.ProjectText, texts.CfgProjectText,
    texts.ActiveProjectText, texts.SaveText, texts.CancelText));

var runtime = new ConfiguredDeviceRuntimeUIModel { StatusPollingIntervalStr = args[3] };
// The indexer takes a property name and gives that property's error text, or "" when the value is
// valid.
var error = runtime[nameof(runtime.StatusPollingIntervalStr)];
Console.WriteLine($"{runtime.StatusPollingIntervalTxt}: \"{runtime.StatusPollingIntervalStr}\" {runtime.SecondsText}, " +
    (error == "" ? "valid" : error));

var device = new ConfiguredDeviceUIModel
{
    Id = "1", Name = "Device1", Driver = args[0], Application = args[1], Device = args[2], RuntimeConfig = runtime
};
var fetcher = new DeviceStatusFetcher(device);
// The event carries the device Id and the old and new status codes. GetVerbose turns a code into a
// readable name.
fetcher.PropertyChanged += (sender, change) => Console.WriteLine(
    $"Status of {change.ObjectId}: {GusStatusTranslator.GetVerbose((string) change.NewValue)}");
fetcher.GusMethodCalled += (sender, call) => Console.WriteLine($"{call.Id} {call.MethodName}: {call.Result}");
// The sleeps leave time for events between polls.
for (var poll = 0; poll < 3; poll++)
{
    fetcher.FetchStatus();
    Thread.Sleep(300);
}
// The tests show GusComponent stays null when no component could be made, for example with an
// unknown driver, so closing is only tried when one exists.
if (fetcher.GusComponent != null)
{
    fetcher.CloseDevice();
    Thread.Sleep(300);
    fetcher.CloseApp();
    Thread.Sleep(300);
}
Console.WriteLine($"Status at the end: {GusStatusTranslator.GetVerbose(fetcher.CurrentStatus)}");
return 0;
