namespace AsyncSocket
{
    /// <summary>
    /// Request handed to a server's read callback; it carries nothing yet.
    /// </summary>
    public class ReadCallBack_Req
    {
    }

    /// <summary>
    /// Answer of a server's read callback; it carries nothing yet.
    /// </summary>
    public class ReadCallBack_Resp
    {
    }
}
