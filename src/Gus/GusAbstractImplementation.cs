/*
 * Each public GUS_ method calls its protected abstract counterpart and passes the reply to Report.
 * Report raises GusMethodCalled with the component's Id, the method's name and the reply, then
 * returns the reply unchanged. If a counterpart throws, Report is never reached and no event is
 * raised for that call. Subclasses implement only the five protected methods and never raise the
 * event themselves.
 */
using System;

namespace OBLAVIK.GUS.Gus
{
    /// <summary>
    /// Base of device interface components that reports every call to GusMethodCalled after the
    /// concrete component has answered it.
    /// </summary>
    public abstract class GusAbstractImplementation : IGus
    {
        public string Id { get; set; }
        public event EventHandler<GusMethodData> GusMethodCalled;

        public string GUS_Open_App(string application)
        {
            return Report(nameof(GUS_Open_App), OpenApp(application));
        }

        public string GUS_OpenDevice(string device)
        {
            return Report(nameof(GUS_OpenDevice), OpenDevice(device));
        }

        public string GUS_CloseDevice(string device)
        {
            return Report(nameof(GUS_CloseDevice), CloseDevice(device));
        }

        public string GUS_CloseApp()
        {
            return Report(nameof(GUS_CloseApp), CloseApp());
        }

        public string GUS_GetStatus()
        {
            return Report(nameof(GUS_GetStatus), GetStatus());
        }

        protected abstract string OpenApp(string application);
        protected abstract string OpenDevice(string device);
        protected abstract string CloseDevice(string device);
        protected abstract string CloseApp();
        protected abstract string GetStatus();

        private string Report(string methodName, string result)
        {
            // Id is read at each call, so changing it later changes what later events carry. With
            // no subscriber, nothing is raised.
            GusMethodCalled?.Invoke(this, new GusMethodData(Id, methodName, result));
            return result;
        }
    }
}
