/// <summary>
/// Plain pair of an integer error code and its message.
/// </summary>
public class ErrorInfo
{
    public int Code;
    public string Message;
}
