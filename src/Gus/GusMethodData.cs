namespace OBLAVIK.GUS.Gus
{
    /// <summary>
    /// One call of a device interface component: the component's Id, the method and its reply.
    /// </summary>
    public class GusMethodData
    {
        public GusMethodData(string id, string methodName, string result)
        {
            Id = id;
            MethodName = methodName;
            Result = result;
        }

        public string Id { get; }
        public string MethodName { get; }
        public string Result { get; }
    }
}
