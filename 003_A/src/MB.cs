namespace A
{
    /// <summary>
    /// A shell command's output held the marker that says the phone refused the command (ShellCommand).
    /// </summary>
    public class MB : System.Exception
    {
    }
}
