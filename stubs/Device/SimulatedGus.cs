// Stand-in for a real device and its device interface component, which are not to be had here: a
// simulated component that keeps an application, a device and a status code, and answers from them.
using OBLAVIK.GUS.Gus;

namespace OBLAVIK.GUS.Simulation
{
    public class SimulatedGus : GusAbstractImplementation
    {
        private bool _appOpen;

        /// <summary>
        /// The status code that GUS_GetStatus gives; a caller may set it as a real device moves on.
        /// </summary>
        public string Status { get; set; } = "9";

        protected override string OpenApp(string application)
        {
            if (string.IsNullOrEmpty(application))
            {
                return "NAK no application";
            }
            _appOpen = true;
            return "ACK";
        }

        protected override string OpenDevice(string device)
        {
            if (!_appOpen || string.IsNullOrEmpty(device))
            {
                return "NAK application not open or no device";
            }
            Status = "0";
            return "ACK";
        }

        protected override string CloseDevice(string device)
        {
            Status = "9";
            return "ACK";
        }

        protected override string CloseApp()
        {
            _appOpen = false;
            Status = "9";
            return "ACK";
        }

        protected override string GetStatus()
        {
            return Status;
        }
    }

    /// <summary>
    /// Makes a simulated component, with the given id.
    /// </summary>
    public class SimulatedGusFactory : IGusComponentFactory
    {
        public IGus Create(string componentName)
        {
            return new SimulatedGus();
        }

        public IGus Create(string componentName, string id)
        {
            return new SimulatedGus { Id = id };
        }
    }
}
