namespace A
{
    /// <summary>
    /// A shell command's output held the marker that says the command failed on the phone (ShellCommand).
    /// </summary>
    public class KB : System.Exception
    {
    }
}
