namespace OBLAVIK.GUS
{
    /// <summary>
    /// The device interface component; each call returns the device's reply.
    /// </summary>
    public interface IGus
    {
        string GUS_Open_App(string application);
        string GUS_OpenDevice(string device);
        string GUS_CloseDevice(string device);
        string GUS_CloseApp();
        string GUS_GetStatus();
    }
}
